// Stand-in for Unity: UnityEngine.BoxCollider, an axis-aligned box (rotation ignored).

namespace UnityEngine
{
	/// <summary>
	/// A box of size around center, both in the object's local space.
	/// </summary>
	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private Vector3 m_Size = Vector3.one;

		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override void GetLocalBox (out Vector3 center, out Vector3 size)
		{
			center = m_Center;
			size = m_Size;
		}
	}
}
