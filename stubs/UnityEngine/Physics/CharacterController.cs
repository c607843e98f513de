// Stand-in for Unity: UnityEngine.CharacterController, taken as a box (2 * radius, height, 2 * radius).

using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A collider moved only by Move, which stops it at solid colliders (not triggers, not its
	/// own object's or children's colliders) and reports what it ran into.
	/// </summary>
	public class CharacterController : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private float m_Radius = 0.5f;
		[SerializeField] private float m_Height = 2f;

		private bool m_DetectCollisions = true;

		/// <summary>
		/// While false, Rigidbodies and other controllers pass through this one and it takes part
		/// in no collision messages; its own Move still stops at colliders.
		/// </summary>
		public bool detectCollisions { get { return m_DetectCollisions; } set { m_DetectCollisions = value; } }

		/// <summary>
		/// Moves the object by motion, axis by axis (x, y, z), each axis stopping where a solid
		/// collider blocks it. Afterwards each collider met gets one OnControllerColliderHit sent to
		/// this object's behaviours. Does nothing on a disabled controller or an inactive object.
		/// </summary>
		public CollisionFlags Move (Vector3 motion)
		{
			if (!enabled || !gameObject.activeInHierarchy)
				return CollisionFlags.None;

			List<PhysicsBox> boxes = new List<PhysicsBox> { worldBox };
			List<Collider> blockers = new List<Collider> ();
			List<PhysicsBox> blockerBoxes = new List<PhysicsBox> ();
			Physics.GetBlockers (transform, Physics.ActiveColliders (), blockers, blockerBoxes);

			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit> ();
			List<Collider> hitColliders = new List<Collider> ();
			List<int> met = new List<int> ();
			Vector3 moved = Vector3.zero;
			for (int axis = 0; axis < 3; axis++) {
				float distance = PhysicsBox.Get (motion, axis);
				if (distance == 0f)
					continue;
				met.Clear ();
				float allowed = Physics.Sweep (boxes, blockerBoxes, axis, distance, met);
				boxes [0] = boxes [0].Shifted (axis, allowed);
				moved = PhysicsBox.With (moved, axis, allowed);
				if (met.Count == 0)
					continue;
				flags |= axis != 1 ? CollisionFlags.Sides : distance < 0f ? CollisionFlags.Below : CollisionFlags.Above;
				foreach (int i in met) {
					if (hitColliders.Contains (blockers [i]))
						continue;
					hitColliders.Add (blockers [i]);
					hits.Add (new ControllerColliderHit (blockers [i]));
				}
			}
			if (moved != Vector3.zero)
				transform.position += moved;

			foreach (ControllerColliderHit hit in hits)
				gameObject.SendMessageToBehaviours ("OnControllerColliderHit", hit);
			return flags;
		}

		internal override void GetLocalBox (out Vector3 center, out Vector3 size)
		{
			center = m_Center;
			size = new Vector3 (m_Radius * 2f, m_Height, m_Radius * 2f);
		}
	}
}
