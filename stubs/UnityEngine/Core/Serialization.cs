// Stand-in for Unity's serializer: which fields a component keeps, how a new one is filled and how Instantiate copies them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	/// Serialized fields: public instance fields, or non-public ones with [SerializeField], from
	/// the type and its base types; not static, const, readonly or [NonSerialized]; of a type
	/// Unity keeps: primitives, enums, string, UnityEngine.Object references, structs,
	/// [Serializable] classes, and arrays and List<T> of these. Delegates, dictionaries and other
	/// classes are not kept.
	internal static class Serialization {
		/// Unity stops nesting [Serializable] classes at this depth.
		const int MaxDepth = 10;

		static Dictionary<Type, List<FieldInfo>> fieldsByType = new Dictionary<Type, List<FieldInfo>>();

		/// A new component's null serialized strings, arrays, lists and [Serializable] class
		/// instances become "", empty ones and new instances, as the inspector gives them
		/// (recursively inside [Serializable] classes).
		internal static void InitFields(object target, int depth) {
			foreach (FieldInfo field in Fields(target.GetType())) {
				object value = field.GetValue(target);
				if (value == null) {
					value = Empty(field.FieldType, depth);
					if (value != null)
						field.SetValue(target, value);
				} else if (IsSerializableClass(field.FieldType) && depth < MaxDepth) {
					InitFields(value, depth + 1);
				}
			}
		}

		/// Copies source's serialized fields into target: [Serializable] classes, arrays and lists
		/// deep, UnityEngine.Object references found in map replaced by their clones.
		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth) {
			foreach (FieldInfo field in Fields(source.GetType()))
				field.SetValue(target, Copy(field.GetValue(source), field.FieldType, map, depth));
		}

		static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth) {
			if (typeof(Object).IsAssignableFrom(type)) {
				Object clone;
				if (value != null && map.TryGetValue((Object)value, out clone))
					return clone;
				return value;
			}
			if (value == null)
				return Empty(type, depth);
			if (type.IsArray) {
				Type element = type.GetElementType();
				Array source = (Array)value;
				Array copy = Array.CreateInstance(element, source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(Copy(source.GetValue(i), element, map, depth), i);
				return copy;
			}
			if (IsList(type)) {
				Type element = type.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					copy.Add(Copy(item, element, map, depth));
				return copy;
			}
			if (IsSerializableClass(type)) {
				if (depth >= MaxDepth)
					return null;
				object copy = New(type);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			if (type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.IsDefined(typeof(SerializableAttribute), false) && depth < MaxDepth) {
				// value is already a boxed copy; its references still need remapping.
				CopyFields(value, value, map, depth + 1);
			}
			return value;
		}

		/// "", an empty array or list, or a new filled [Serializable] instance; null for other types.
		static object Empty(Type type, int depth) {
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (IsList(type))
				return Activator.CreateInstance(type);
			if (IsSerializableClass(type) && depth < MaxDepth) {
				object instance = New(type);
				InitFields(instance, depth + 1);
				return instance;
			}
			return null;
		}

		/// An instance made with the parameterless constructor (field initialisers run), or a blank one if there is none.
		static object New(Type type) {
			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
		}

		static List<FieldInfo> Fields(Type type) {
			List<FieldInfo> fields;
			if (fieldsByType.TryGetValue(type, out fields))
				return fields;
			fields = new List<FieldInfo>();
			for (Type t = type; t != null; t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
						continue;
					if (IsSerializable(field.FieldType))
						fields.Add(field);
				}
			}
			fieldsByType[type] = fields;
			return fields;
		}

		static bool IsSerializable(Type type) {
			if (type.IsPrimitive || type.IsEnum || type == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return type.GetArrayRank() == 1 && IsElement(type.GetElementType());
			if (IsList(type))
				return IsElement(type.GetGenericArguments()[0]);
			if (type.IsValueType)
				return true;
			return IsSerializableClass(type);
		}

		/// What an array or list may hold: a serializable type that is not itself an array or list.
		static bool IsElement(Type type) {
			return !type.IsArray && !IsList(type) && IsSerializable(type);
		}

		static bool IsList(Type type) {
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		/// A concrete class marked [Serializable], other than a delegate or one of .NET's own (such as Dictionary).
		static bool IsSerializableClass(Type type) {
			return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly
				&& !typeof(Object).IsAssignableFrom(type);
		}
	}
}
