// Stand-in for Unity: UnityEngine.ControllerColliderHit, what OnControllerColliderHit receives.

namespace UnityEngine
{
	/// <summary>
	/// A collider that stopped a CharacterController.Move.
	/// </summary>
	public class ControllerColliderHit
	{
		private readonly CharacterController m_Controller;
		private readonly Collider m_Collider;
		private readonly Vector3 m_Point;
		private readonly Vector3 m_Normal;
		private readonly Vector3 m_MoveDirection;

		internal ControllerColliderHit (CharacterController controller, Collider collider, Vector3 point, Vector3 normal, Vector3 moveDirection)
		{
			m_Controller = controller;
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
			m_MoveDirection = moveDirection;
		}

		public CharacterController controller { get { return m_Controller; } }
		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public Transform transform { get { return m_Collider.transform; } }

		/// <summary>The middle of the touching faces.</summary>
		public Vector3 point { get { return m_Point; } }

		/// <summary>The normal of the hit collider's face, pointing back at the controller.</summary>
		public Vector3 normal { get { return m_Normal; } }

		/// <summary>The Move's motion, normalised.</summary>
		public Vector3 moveDirection { get { return m_MoveDirection; } }
	}
}
