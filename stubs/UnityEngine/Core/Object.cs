// Stand-in for Unity: UnityEngine.Object, the base of everything Unity keeps (null when destroyed, Instantiate, Destroy, Find).
using System.Collections.Generic;

namespace UnityEngine {
	/// Base of GameObjects, components and assets. A destroyed object compares equal to null and converts to false.
	public class Object {
		private string m_Name = "";

		/// True once the object is destroyed (or dropped by Host.Reset).
		internal bool destroyed;

		/// A component's name is its GameObject's name.
		public string name { get { return GetName(); } set { SetName(value); } }

		internal virtual string GetName() {
			return m_Name;
		}

		internal virtual void SetName(string value) {
			m_Name = value;
		}

		public static bool operator ==(Object x, Object y) {
			bool xNull = (object)x == null;
			bool yNull = (object)y == null;
			if (xNull && yNull)
				return true;
			if (yNull)
				return x.destroyed;
			if (xNull)
				return y.destroyed;
			return (object)x == (object)y;
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		/// False for null and for destroyed objects.
		public static implicit operator bool(Object exists) {
			return exists != null;
		}

		/// True for prefab assets (Host.MakePrefab) and their components.
		internal static bool IsAsset(Object o) {
			GameObject go = o as GameObject;
			if ((object)go == null && o is Component)
				go = ((Component)o).gameObject;
			return (object)go != null && go.isAsset;
		}

		/// A clone of original at the original's world position and rotation, with no parent.
		public static T Instantiate<T>(T original) where T : Object {
			Transform source = SourceOf(original).transform;
			return (T)Clone(original, null, true, source.position, source.rotation);
		}

		/// A clone at position and rotation (world space), with no parent.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Clone(original, null, true, position, rotation);
		}

		/// A clone under parent, at position and rotation (world space).
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
			return (T)Clone(original, parent, true, position, rotation);
		}

		/// A clone under parent, keeping the original's local position, rotation and scale.
		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			return (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		/// Destroys the object at the end of the frame (see Host.Step).
		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		/// Destroys the object at the end of the first frame at least t seconds of game time from now.
		public static void Destroy(Object obj, float t) {
			if (obj == null)
				return;
			Host.destroys.Add(new KeyValuePair<Object, double>(obj, Time.m_Time + t));
		}

		/// Does nothing: the stand-in never loads another scene.
		public static void DontDestroyOnLoad(Object target) {
		}

		/// The first component of type T on an active scene object, or null.
		public static T FindObjectOfType<T>() where T : Object {
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// Every component of type T on active scene objects (not destroyed, not assets).
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject go in Host.gameObjects.ToArray()) {
				if (go.isAsset || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components) {
					if (c is T)
						found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		/// The GameObject an original GameObject or component belongs to.
		static GameObject SourceOf(Object original) {
			GameObject go = original as GameObject;
			return (object)go != null ? go : ((Component)original).gameObject;
		}

		/// Clones the original's whole hierarchy, copies serialized fields (references into the
		/// hierarchy point at the clone's own objects), places it, then wakes it if active.
		static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation) {
			GameObject source = SourceOf(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CopyHierarchy(source, map, sources);
			root.name = source.name + "(Clone)";
			foreach (Component c in sources)
				Serialization.CopyFields(c, map[c], map, 0);
			root.transform.SetParent(parent, false);
			if (place) {
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			root.SetActive(source.activeSelf);
			return map[original];
		}

		/// An inactive copy of source and its children with empty components of the same types.
		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<Component> sources) {
			GameObject copy = new GameObject(source.name, source.transform is RectTransform, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			sources.Add(source.transform);
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				map[c] = copy.CreateComponent(c.GetType());
				sources.Add(c);
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CopyHierarchy(child.gameObject, map, sources);
				childCopy.transform.SetParent(copy.transform, false);
				childCopy.selfActive = child.gameObject.activeSelf;
			}
			return copy;
		}
	}
}
