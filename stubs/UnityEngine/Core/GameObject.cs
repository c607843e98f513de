// Stand-in for Unity: UnityEngine.GameObject, its components, activation and the messages that go with it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// An object of the scene (or a prefab asset): a Transform plus components.
	public sealed class GameObject : Object {
		private Transform m_Transform;

		/// Set through SetActive; written directly only where no messages may run.
		internal bool selfActive = true;

		/// True for a prefab asset (Host.MakePrefab): no messages, never found.
		internal bool isAsset;

		/// The components in the order they were added; the Transform is first.
		internal List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, false, true) {
		}

		internal GameObject(string name, bool rectTransform, bool active) {
			this.name = name;
			selfActive = active;
			m_Transform = rectTransform ? new RectTransform() : new Transform();
			m_Transform.gameObject = this;
			components.Add(m_Transform);
			Host.gameObjects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }

		public string tag { get; set; } = "Untagged";

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public int layer { get; set; }

		public bool activeSelf { get { return selfActive; } }

		/// Active itself and every parent active.
		public bool activeInHierarchy {
			get { return selfActive && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}

		/// Activating runs Awake (first time) and OnEnable; deactivating runs OnDisable and stops coroutines.
		public void SetActive(bool value) {
			if (selfActive == value)
				return;
			bool wasActive = activeInHierarchy;
			selfActive = value;
			ActiveInHierarchyChanged(wasActive);
		}

		/// Sends Awake/OnEnable or OnDisable down the hierarchy when activeInHierarchy changed.
		internal void ActiveInHierarchyChanged(bool wasActive) {
			bool active = activeInHierarchy;
			if (active && !wasActive)
				Activate();
			else if (!active && wasActive)
				Deactivate();
		}

		void Activate() {
			if (isAsset)
				return;
			foreach (Component c in components.ToArray()) {
				if (!activeInHierarchy || destroyed)
					return;
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null)
					behaviour.Wake();
			}
			foreach (Transform child in m_Transform.children.ToArray()) {
				if (activeInHierarchy && child.gameObject.selfActive)
					child.gameObject.Activate();
			}
		}

		void Deactivate() {
			if (isAsset)
				return;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null)
					behaviour.Sleep();
			}
			foreach (Transform child in m_Transform.children.ToArray()) {
				if (child.gameObject.selfActive)
					child.gameObject.Deactivate();
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// Adds the RequireComponent types first, fills null serialized fields, then runs Awake and
		/// OnEnable at once if the object is active. A RectTransform replaces the plain Transform.
		public Component AddComponent(Type componentType) {
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
					AddComponent(require.m_Type0);
			}
			if (componentType == typeof(RectTransform))
				return ReplaceTransform();
			Component component = CreateComponent(componentType);
			Serialization.InitFields(component, 0);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && activeInHierarchy && !isAsset)
				behaviour.Wake();
			return component;
		}

		/// A new component on this object, with no messages and no field filling.
		internal Component CreateComponent(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		RectTransform ReplaceTransform() {
			RectTransform rect = m_Transform as RectTransform;
			if ((object)rect != null)
				return rect;
			Transform old = m_Transform;
			rect = new RectTransform();
			rect.gameObject = this;
			rect.TakePlaceOf(old);
			components[components.IndexOf(old)] = rect;
			m_Transform = rect;
			old.destroyed = true;
			return rect;
		}

		public T GetComponent<T>() {
			Component c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		/// The first match on this object or its children, depth first; only active objects unless includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			Component c = GetComponentInChildren(typeof(T), includeInactive);
			return c == null ? default(T) : (T)(object)c;
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false) {
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.Count > 0 ? found[0] : null;
		}

		/// Every match on this object and its children, depth first; only active objects unless includeInactive.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
				result[i] = (T)(object)found[i];
			return result;
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found) {
			if (includeInactive || activeInHierarchy) {
				foreach (Component c in components) {
					if (type.IsInstanceOfType(c))
						found.Add(c);
				}
			}
			foreach (Transform child in m_Transform.children)
				child.gameObject.CollectInChildren(type, includeInactive, found);
		}

		/// The first match on this object or its parents; only active objects unless includeInactive.
		public T GetComponentInParent<T>(bool includeInactive = false) {
			for (Transform t = m_Transform; t != null; t = t.parent) {
				if (!includeInactive && !t.gameObject.activeInHierarchy)
					continue;
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c != null)
					return (T)(object)c;
			}
			return default(T);
		}

		/// Calls method on every MonoBehaviour of the object (enabled or not) if the object is
		/// active and not destroyed: with arg if it takes one parameter, else with none.
		internal void SendMessageToBehaviours(string method, object arg) {
			if (destroyed || isAsset || !activeInHierarchy)
				return;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null)
					behaviour.Call(method, arg);
			}
		}

		/// This object and all below it, parents before children.
		internal List<GameObject> Hierarchy() {
			List<GameObject> all = new List<GameObject>();
			all.Add(this);
			foreach (Transform child in m_Transform.children)
				all.AddRange(child.gameObject.Hierarchy());
			return all;
		}

		/// Destroy's work at the end of the frame: OnDisable, OnDestroy, then the whole hierarchy is gone.
		internal void DestroyNow() {
			if (destroyed)
				return;
			if (activeInHierarchy)
				Deactivate();
			List<GameObject> all = Hierarchy();
			foreach (GameObject go in all) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour behaviour = c as MonoBehaviour;
					if (behaviour != null && !go.isAsset) {
						behaviour.StopRoutines();
						if (behaviour.awoken)
							behaviour.Call("OnDestroy", null);
					}
				}
			}
			if (m_Transform.parent != null)
				m_Transform.parent.children.Remove(m_Transform);
			foreach (GameObject go in all)
				go.Drop();
		}

		/// Destroy's work for one component: OnDisable, OnDestroy, then it is gone.
		internal void DestroyComponentNow(Component component) {
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !isAsset) {
				behaviour.Sleep();
				if (behaviour.awoken)
					behaviour.Call("OnDestroy", null);
			}
			components.Remove(component);
			component.destroyed = true;
		}

		/// Marks the object and its components destroyed, with no messages.
		internal void Drop() {
			foreach (Component c in components)
				c.destroyed = true;
			destroyed = true;
			Host.gameObjects.Remove(this);
		}
	}
}
