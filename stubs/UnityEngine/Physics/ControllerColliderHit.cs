// Stand-in for Unity: UnityEngine.ControllerColliderHit, what OnControllerColliderHit receives.

namespace UnityEngine
{
	/// <summary>
	/// A collider that stopped a CharacterController.Move.
	/// </summary>
	public class ControllerColliderHit
	{
		private readonly Collider m_Collider;

		internal ControllerColliderHit (Collider collider)
		{
			m_Collider = collider;
		}

		public GameObject gameObject { get { return m_Collider.gameObject; } }
	}
}
