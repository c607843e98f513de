// Stand-in for Unity: UnityEngine.Component, a part of a GameObject.
using System;

namespace UnityEngine {
	/// A part of a GameObject; the lookups forward to its GameObject.
	public class Component : Object {
		private GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } internal set { m_GameObject = value; } }

		public Transform transform { get { return m_GameObject.transform; } }

		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public bool CompareTag(string tag) {
			return m_GameObject.CompareTag(tag);
		}

		internal override string GetName() {
			return m_GameObject.name;
		}

		internal override void SetName(string value) {
			m_GameObject.name = value;
		}

		public T GetComponent<T>() {
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false) {
			return m_GameObject.GetComponentInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>(bool includeInactive = false) {
			return m_GameObject.GetComponentInParent<T>(includeInactive);
		}
	}
}
