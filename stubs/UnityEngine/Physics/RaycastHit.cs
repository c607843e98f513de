// Stand-in for Unity: UnityEngine.RaycastHit.

namespace UnityEngine
{
	/// <summary>
	/// Where a cast met a collider's box; a default value has no collider.
	/// </summary>
	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;

		/// <summary>The point on the box's face.</summary>
		public Vector3 point { get { return m_Point; } }

		/// <summary>The normal of the face that was hit.</summary>
		public Vector3 normal { get { return m_Normal; } }

		/// <summary>From the cast's origin to the hit.</summary>
		public float distance { get { return m_Distance; } }

		public Collider collider { get { return m_Collider; } }
	}
}
