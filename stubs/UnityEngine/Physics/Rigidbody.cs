// Stand-in for Unity: UnityEngine.Rigidbody, moved by its velocity in each physics step.

namespace UnityEngine
{
	/// <summary>
	/// Each physics step it gains gravity * dt while useGravity, then moves by velocity * dt, axis
	/// by axis, stopping at solid colliders that are not its own (its object's or its children's)
	/// and losing the velocity of a blocked axis. FreezeAll holds it where it is.
	/// </summary>
	public class Rigidbody : Component
	{
		[SerializeField] private float m_Mass = 1f;
		[SerializeField] private bool m_UseGravity = true;
		[SerializeField] private RigidbodyConstraints m_Constraints = RigidbodyConstraints.None;

		private Vector3 m_Velocity;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }

		/// <summary>Kept only; the physics here has no forces that would use it.</summary>
		public float mass { get { return m_Mass; } set { m_Mass = value; } }

		public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
	}
}
