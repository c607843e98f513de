// Stand-in for Unity: UnityEngine.Transform, position, rotation, scale and the hierarchy.
using System.Collections.Generic;

namespace UnityEngine {
	/// Where an object is: a local position, rotation and scale relative to the parent.
	public class Transform : Component {
		[SerializeField] private Vector3 m_LocalPosition = Vector3.zero;
		[SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] private Vector3 m_LocalScale = Vector3.one;
		private Transform m_Parent;

		/// The direct children in order.
		internal List<Transform> children = new List<Transform>();

		internal Transform() {
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }

		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position {
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// Degrees, each 0 to 360.
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// The world scale, as Unity approximates it: the local scales multiplied up the hierarchy.
		public Vector3 lossyScale {
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		/// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) {
			SetParent(parent, true);
		}

		/// With worldPositionStays the world pose is kept, else the local one. Moving under an
		/// inactive (or active) parent deactivates (or activates) the object as in Unity. The
		/// same parent again changes nothing.
		public void SetParent(Transform parent, bool worldPositionStays) {
			if ((object)parent == (object)m_Parent)
				return;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if (m_Parent != null)
				m_Parent.children.Remove(this);
			m_Parent = parent;
			if (parent != null)
				parent.children.Add(this);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
				if (parent == null) {
					m_LocalScale = worldScale;
				} else {
					Vector3 parentScale = parent.lossyScale;
					m_LocalScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
				}
			}
			gameObject.ActiveInHierarchyChanged(wasActive);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		/// A direction from local to world space (rotation only).
		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		/// A direction from world to local space (rotation only).
		public Vector3 InverseTransformDirection(Vector3 direction) {
			return Quaternion.Inverse(rotation) * direction;
		}

		/// A point from local to world space.
		internal Vector3 TransformPoint(Vector3 point) {
			Vector3 inParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return m_Parent == null ? inParent : m_Parent.TransformPoint(inParent);
		}

		/// A point from world to local space.
		internal Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 inParent = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
			Vector3 local = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
			return new Vector3(local.x / m_LocalScale.x, local.y / m_LocalScale.y, local.z / m_LocalScale.z);
		}

		public void LookAt(Vector3 worldPosition) {
			LookAt(worldPosition, Vector3.up);
		}

		/// Points forward at worldPosition with up towards worldUp; a point at the position itself changes nothing.
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 direction = worldPosition - position;
			if (direction == Vector3.zero)
				return;
			rotation = Quaternion.LookRotation(direction, worldUp);
		}

		/// Turns by these Euler angles in local space.
		public void Rotate(Vector3 eulers) {
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
		}

		/// Moves by translation in local space (rotation only, as Unity does).
		public void Translate(Vector3 translation) {
			position += TransformDirection(translation);
		}

		/// Takes old's pose, parent and children (AddComponent<RectTransform> replacing a Transform).
		internal void TakePlaceOf(Transform old) {
			m_LocalPosition = old.m_LocalPosition;
			m_LocalRotation = old.m_LocalRotation;
			m_LocalScale = old.m_LocalScale;
			m_Parent = old.m_Parent;
			if (m_Parent != null)
				m_Parent.children[m_Parent.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform child in children)
				child.m_Parent = this;
		}
	}
}
