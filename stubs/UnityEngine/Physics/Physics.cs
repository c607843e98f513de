// Stand-in for Unity: UnityEngine.Physics, plain: every collider is an axis-aligned box.

using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Casts against the colliders' boxes, and the physics step the frame loop runs: Rigidbodies
	/// move, then trigger and collision messages go out.
	/// </summary>
	public static class Physics
	{
		/// <summary>How close two solid boxes must come to count as touching.</summary>
		private const float ContactOffset = 0.01f;

		/// <summary>Slack for float error when boxes rest against each other.</summary>
		private const float Epsilon = 1e-4f;

		private static Vector3 s_Gravity = new Vector3 (0f, -9.81f, 0f);

		/// <summary>The trigger and collision pairs that touched in the last step.</summary>
		private static List<ContactPair> s_Triggers = new List<ContactPair> ();
		private static List<ContactPair> s_Collisions = new List<ContactPair> ();

		public static Vector3 gravity { get { return s_Gravity; } set { s_Gravity = value; } }

		/// <summary>
		/// The nearest collider the ray enters within maxDistance whose layer is in layerMask.
		/// A collider the ray starts inside is not hit, as in Unity.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			return Cast (ray.origin, ray.direction, 0f, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
		}

		/// <summary>Every collider the ray enters, nearest first, one hit each.</summary>
		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			direction = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit> ();
			foreach (Collider collider in Queried (layerMask, queryTriggerInteraction)) {
				RaycastHit hit;
				if (CastCollider (origin, direction, 0f, collider, maxDistance, out hit))
					hits.Add (hit);
			}
			hits.Sort ((a, b) => a.distance.CompareTo (b.distance));
			return hits.ToArray ();
		}

		/// <summary>
		/// A box of half-side radius swept along the ray: each collider's box is grown by radius.
		/// distance is how far the sphere's center travelled; point is on the collider's box.
		/// </summary>
		public static bool SphereCast (Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast (ray.origin, ray.direction, radius, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
		}

		/// <summary>
		/// One physics step of dt seconds; the frame loop calls it once per fixed step.
		/// </summary>
		internal static void Simulate (float dt)
		{
			List<Collider> colliders = ActiveColliders ();
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ())
				MoveBody (body, dt, colliders);
			UpdateContacts (colliders);
		}

		/// <summary>Forgets every contact, so nothing gets an Exit for what was there before.</summary>
		internal static void ResetState ()
		{
			s_Triggers.Clear ();
			s_Collisions.Clear ();
		}

		/// <summary>Enabled colliders on active scene objects.</summary>
		internal static List<Collider> ActiveColliders ()
		{
			List<Collider> colliders = new List<Collider> ();
			foreach (Collider collider in Object.FindObjectsOfType<Collider> ()) {
				if (collider.enabled)
					colliders.Add (collider);
			}
			return colliders;
		}

		/// <summary>
		/// The solid colliders that stop what belongs to own (own's object and children): not
		/// triggers, not own's, and not a CharacterController whose detectCollisions is off.
		/// </summary>
		internal static void GetBlockers (Transform own, List<Collider> colliders, List<Collider> blockers, List<PhysicsBox> blockerBoxes)
		{
			foreach (Collider collider in colliders) {
				if (collider.isTrigger || collider.IsUnder (own) || !IsSolidForOthers (collider))
					continue;
				blockers.Add (collider);
				blockerBoxes.Add (collider.worldBox);
			}
		}

		/// <summary>
		/// How far boxes can move along axis, up to distance, before a blocker stops them; the
		/// indices of the blockers met at that point go into hits (when not null). A blocker the
		/// boxes already sink into does not stop them.
		/// </summary>
		internal static float Sweep (List<PhysicsBox> boxes, List<PhysicsBox> blockerBoxes, int axis, float distance, List<int> hits)
		{
			float allowed = distance;
			float gap;
			foreach (PhysicsBox blocker in blockerBoxes) {
				if (GapTo (boxes, blocker, axis, distance, out gap) && System.Math.Abs (gap) < System.Math.Abs (allowed))
					allowed = gap;
			}
			if (hits != null) {
				for (int i = 0; i < blockerBoxes.Count; i++) {
					if (GapTo (boxes, blockerBoxes [i], axis, distance, out gap) && System.Math.Abs (gap - allowed) <= Epsilon)
						hits.Add (i);
				}
			}
			return allowed;
		}

		/// <summary>The distance along axis, in the direction of distance, from the nearest of boxes to other.</summary>
		private static bool GapTo (List<PhysicsBox> boxes, PhysicsBox other, int axis, float distance, out float gap)
		{
			bool found = false;
			gap = 0f;
			foreach (PhysicsBox box in boxes) {
				if (!OverlapsAcross (box, other, axis))
					continue;
				float g;
				if (distance > 0f) {
					if (box.Max (axis) > other.Min (axis) + Epsilon)
						continue;
					g = System.Math.Max (0f, other.Min (axis) - box.Max (axis));
				} else {
					if (box.Min (axis) < other.Max (axis) - Epsilon)
						continue;
					g = System.Math.Min (0f, other.Max (axis) - box.Min (axis));
				}
				if (!found || System.Math.Abs (g) < System.Math.Abs (gap)) {
					gap = g;
					found = true;
				}
			}
			return found;
		}

		/// <summary>True when the boxes share area on the two axes other than axis (more than Epsilon).</summary>
		private static bool OverlapsAcross (PhysicsBox a, PhysicsBox b, int axis)
		{
			for (int k = 0; k < 3; k++) {
				if (k == axis)
					continue;
				if (!(a.Min (k) < b.Max (k) - Epsilon && b.Min (k) < a.Max (k) - Epsilon))
					return false;
			}
			return true;
		}

		/// <summary>A CharacterController with detectCollisions off lets others pass through.</summary>
		private static bool IsSolidForOthers (Collider collider)
		{
			CharacterController controller = collider as CharacterController;
			return controller == null || controller.detectCollisions;
		}

		/// <summary>
		/// Gravity, then velocity * dt axis by axis; a blocked axis stops at the blocker and loses
		/// its velocity. FreezeAll skips the body; a FreezePosition flag holds its axis.
		/// </summary>
		private static void MoveBody (Rigidbody body, float dt, List<Collider> colliders)
		{
			RigidbodyConstraints constraints = body.constraints;
			if ((constraints & RigidbodyConstraints.FreezeAll) == RigidbodyConstraints.FreezeAll)
				return;

			Vector3 velocity = body.velocity;
			if (body.useGravity)
				velocity += s_Gravity * dt;

			List<PhysicsBox> boxes = new List<PhysicsBox> ();
			foreach (Collider collider in colliders) {
				if (!collider.isTrigger && collider.IsUnder (body.transform))
					boxes.Add (collider.worldBox);
			}
			List<Collider> blockers = new List<Collider> ();
			List<PhysicsBox> blockerBoxes = new List<PhysicsBox> ();
			GetBlockers (body.transform, colliders, blockers, blockerBoxes);

			Vector3 moved = Vector3.zero;
			for (int axis = 0; axis < 3; axis++) {
				if (((int)constraints & ((int)RigidbodyConstraints.FreezePositionX << axis)) != 0)
					continue;
				float distance = PhysicsBox.Get (velocity, axis) * dt;
				if (distance == 0f)
					continue;
				float allowed = Sweep (boxes, blockerBoxes, axis, distance, null);
				if (allowed != distance)
					velocity = PhysicsBox.With (velocity, axis, 0f);
				for (int i = 0; i < boxes.Count; i++)
					boxes [i] = boxes [i].Shifted (axis, allowed);
				moved = PhysicsBox.With (moved, axis, allowed);
			}
			body.velocity = velocity;
			if (moved != Vector3.zero)
				body.transform.position += moved;
		}

		/// <summary>
		/// Finds the pairs touching now and sends Enter (new pair), Stay (pair from the last step)
		/// and Exit (pair gone, unless one side was destroyed).
		/// </summary>
		private static void UpdateContacts (List<Collider> colliders)
		{
			int count = colliders.Count;
			PhysicsBox[] boxes = new PhysicsBox[count];
			Rigidbody[] bodies = new Rigidbody[count];
			for (int i = 0; i < count; i++) {
				boxes [i] = colliders [i].worldBox;
				bodies [i] = colliders [i].attachedRigidbody;
			}

			List<ContactPair> triggers = new List<ContactPair> ();
			List<ContactPair> collisions = new List<ContactPair> ();
			for (int i = 0; i < count; i++) {
				Collider a = colliders [i];
				for (int j = i + 1; j < count; j++) {
					Collider b = colliders [j];
					if (object.ReferenceEquals (a.gameObject, b.gameObject))
						continue;
					if (a.isTrigger || b.isTrigger) {
						if (boxes [i].Overlaps (boxes [j], 0f))
							triggers.Add (new ContactPair (a, b));
					} else if (CanCollide (a, bodies [i], b, bodies [j]) && boxes [i].Overlaps (boxes [j], ContactOffset)) {
						collisions.Add (new ContactPair (a, b));
					}
				}
			}

			List<ContactPair> lastTriggers = s_Triggers;
			List<ContactPair> lastCollisions = s_Collisions;
			s_Triggers = triggers;
			s_Collisions = collisions;
			Report (triggers, lastTriggers, "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", false);
			Report (collisions, lastCollisions, "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit", true);
		}

		/// <summary>
		/// Two solid colliders collide when one has a Rigidbody, they are not parts of the same
		/// Rigidbody, and neither is a CharacterController with detectCollisions off.
		/// </summary>
		private static bool CanCollide (Collider a, Rigidbody bodyA, Collider b, Rigidbody bodyB)
		{
			if (bodyA == null && bodyB == null)
				return false;
			if (object.ReferenceEquals (bodyA, bodyB))
				return false;
			return IsSolidForOthers (a) && IsSolidForOthers (b);
		}

		private static void Report (List<ContactPair> now, List<ContactPair> last, string enter, string stay, string exit, bool collision)
		{
			HashSet<ContactPair> lastSet = new HashSet<ContactPair> (last);
			HashSet<ContactPair> nowSet = new HashSet<ContactPair> (now);
			foreach (ContactPair pair in now) {
				string method = lastSet.Contains (pair) ? stay : enter;
				Send (pair.a, pair.b, method, collision);
				Send (pair.b, pair.a, method, collision);
			}
			foreach (ContactPair pair in last) {
				if (nowSet.Contains (pair) || IsDestroyed (pair.a) || IsDestroyed (pair.b))
					continue;
				Send (pair.a, pair.b, exit, collision);
				Send (pair.b, pair.a, exit, collision);
			}
		}

		private static bool IsDestroyed (Collider collider)
		{
			return collider == null || collider.gameObject == null;
		}

		/// <summary>
		/// Sends method to the behaviours of self's object and, when its Rigidbody is on another
		/// object, of that object too; the argument describes other.
		/// </summary>
		private static void Send (Collider self, Collider other, string method, bool collision)
		{
			object arg = collision ? (object)new Collision (other) : other;
			self.gameObject.SendMessageToBehaviours (method, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && !object.ReferenceEquals (body.gameObject, self.gameObject))
				body.gameObject.SendMessageToBehaviours (method, arg);
		}

		/// <summary>Colliders a cast may hit: layer in layerMask, triggers unless Ignore.</summary>
		private static List<Collider> Queried (int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			List<Collider> colliders = new List<Collider> ();
			foreach (Collider collider in ActiveColliders ()) {
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				if (collider.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)
					continue;
				colliders.Add (collider);
			}
			return colliders;
		}

		/// <summary>The nearest hit of a ray, or of a box of half-side radius swept along it.</summary>
		private static bool Cast (Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			direction = direction.normalized;
			hitInfo = new RaycastHit ();
			bool found = false;
			foreach (Collider collider in Queried (layerMask, queryTriggerInteraction)) {
				RaycastHit hit;
				if (CastCollider (origin, direction, radius, collider, maxDistance, out hit) && (!found || hit.distance < hitInfo.distance)) {
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// Slab test of the ray against the collider's box grown by radius. Misses when the ray
		/// starts inside the box or the box is farther than maxDistance.
		/// </summary>
		private static bool CastCollider (Vector3 origin, Vector3 direction, float radius, Collider collider, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			PhysicsBox box = collider.worldBox;
			PhysicsBox grown = box.Grown (radius);
			float enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			int enterAxis = -1;
			for (int axis = 0; axis < 3; axis++) {
				float o = PhysicsBox.Get (origin, axis);
				float d = PhysicsBox.Get (direction, axis);
				float lo = grown.Min (axis);
				float hi = grown.Max (axis);
				if (d == 0f) {
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d;
				float t2 = (hi - o) / d;
				float near = System.Math.Min (t1, t2);
				float far = System.Math.Max (t1, t2);
				if (near > enter) {
					enter = near;
					enterAxis = axis;
				}
				if (far < exit)
					exit = far;
			}
			if (enterAxis < 0 || enter < 0f || enter > exit || enter > maxDistance)
				return false;

			float sign = PhysicsBox.Get (direction, enterAxis) > 0f ? -1f : 1f;
			Vector3 point = origin + direction * enter;
			// The point goes onto the collider's own box: the face crossed, and for a sphere cast
			// the nearest point of the box to the sphere's center.
			point = PhysicsBox.With (point, enterAxis, sign < 0f ? box.Min (enterAxis) : box.Max (enterAxis));
			for (int axis = 0; axis < 3; axis++) {
				if (axis != enterAxis)
					point = PhysicsBox.With (point, axis, System.Math.Min (System.Math.Max (PhysicsBox.Get (point, axis), box.Min (axis)), box.Max (axis)));
			}
			hit.m_Point = point;
			hit.m_Normal = PhysicsBox.With (Vector3.zero, enterAxis, sign);
			hit.m_Distance = enter;
			hit.m_Collider = collider;
			return true;
		}

		/// <summary>Two colliders in either order.</summary>
		private struct ContactPair : System.IEquatable<ContactPair>
		{
			public readonly Collider a;
			public readonly Collider b;

			public ContactPair (Collider a, Collider b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals (ContactPair other)
			{
				return (object.ReferenceEquals (a, other.a) && object.ReferenceEquals (b, other.b))
					|| (object.ReferenceEquals (a, other.b) && object.ReferenceEquals (b, other.a));
			}

			public override bool Equals (object obj)
			{
				return obj is ContactPair && Equals ((ContactPair)obj);
			}

			public override int GetHashCode ()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (b);
			}
		}
	}
}
