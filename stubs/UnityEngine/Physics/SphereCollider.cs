// Stand-in for Unity: UnityEngine.SphereCollider, taken as the cube around the sphere.

namespace UnityEngine
{
	/// <summary>
	/// A sphere, which the physics here treats as the cube of side 2 * radius around center.
	/// </summary>
	public class SphereCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal override void GetLocalBox (out Vector3 center, out Vector3 size)
		{
			center = m_Center;
			size = Vector3.one * (m_Radius * 2f);
		}
	}
}
