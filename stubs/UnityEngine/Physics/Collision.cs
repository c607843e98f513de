// Stand-in for Unity: UnityEngine.Collision, what OnCollisionEnter/Stay/Exit receive.

namespace UnityEngine
{
	/// <summary>
	/// The other side of a contact. As in Unity, gameObject and transform are the other side's
	/// Rigidbody object when it has one, else its collider's.
	/// </summary>
	public class Collision
	{
		private readonly Collider m_Collider;
		private readonly Rigidbody m_Body;

		internal Collision (Collider other)
		{
			m_Collider = other;
			m_Body = other.attachedRigidbody;
		}

		public GameObject gameObject { get { return m_Body != null ? m_Body.gameObject : m_Collider.gameObject; } }
	}
}
