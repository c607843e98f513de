using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers on Transform.
/// </summary>
public static class TransformExtensions
{
	///The direct children, in order
	public static Transform[] Childs(this Transform transform)
	{
		Transform[] childs = new Transform[transform.childCount];
		for (int i = 0; i < childs.Length; i++)
		{
			childs[i] = transform.GetChild(i);
		}
		return childs;
	}

	///Puts the transform where the other one is, turned as it is
	public static void Set(this Transform transform, Transform other)
	{
		transform.position = other.position;
		transform.rotation = other.rotation;
	}
}

/// <summary>
/// A random item of an array or list.
/// </summary>
public static class RandomItemExtensions
{
	///A random item, or default when the array is empty
	public static T RandomItem<T>(this T[] array)
	{
		if (array.Length == 0)
		{
			return default(T);
		}
		return array[Random.Range(0, array.Length)];
	}

	///A random item, or default when the list is empty
	public static T RandomItem<T>(this List<T> list)
	{
		if (list.Count == 0)
		{
			return default(T);
		}
		return list[Random.Range(0, list.Count)];
	}
}

/// <summary>
/// Vector3 with some components kept and the others zeroed or given.
/// </summary>
public static class Vector3Extensions
{
	///x and z kept, y zero (flat on the ground plane)
	public static Vector3 XZ(this Vector3 v)
	{
		return new Vector3(v.x, 0, v.z);
	}

	///x and z kept, y taken from height (e.g. keeping a camera's own height)
	public static Vector3 XZ(this Vector3 v, Vector3 height)
	{
		return new Vector3(v.x, height.y, v.z);
	}

	///x and y kept, z zero
	public static Vector3 XY(this Vector3 v)
	{
		return new Vector3(v.x, v.y, 0);
	}

	///x and y kept, z given
	public static Vector3 XY(this Vector3 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	///y and z kept, x zero
	public static Vector3 YZ(this Vector3 v)
	{
		return new Vector3(0, v.y, v.z);
	}

	///y and z kept, x given
	public static Vector3 YZ(this Vector3 v, float x)
	{
		return new Vector3(x, v.y, v.z);
	}

	///y kept, x and z zero
	public static Vector3 Y(this Vector3 v)
	{
		return new Vector3(0, v.y, 0);
	}

	///y kept, x given, z zero
	public static Vector3 Y(this Vector3 v, float x)
	{
		return new Vector3(x, v.y, 0);
	}

	///Moved by a random amount up to range along x and along z
	public static Vector3 RandomizeXZ(this Vector3 v, float range)
	{
		return v + new Vector3(Random.Range(-range, range), 0, Random.Range(-range, range));
	}
}

/// <summary>
/// Random rotations.
/// </summary>
public static class QuaternionExtensions
{
	///A rotation about the vertical axis by a random angle
	public static Quaternion RandomYRotation()
	{
		return Quaternion.Euler(0, Random.Range(0f, 360f), 0);
	}
}
