// Stand-in for Unity: UnityEngine.Collider, the base of the colliders; here every collider is an axis-aligned box.

namespace UnityEngine
{
	/// <summary>
	/// A collider seen as an axis-aligned box in world space: its shape's center, scaled by
	/// lossyScale, is an offset from the transform's position; rotation is ignored.
	/// </summary>
	public class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private bool m_IsTrigger;

		/// <summary>A disabled collider takes no part in physics and is not hit by casts.</summary>
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		/// <summary>The Rigidbody on this object or on the nearest parent that has one, else null.</summary>
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.GetComponent<Rigidbody> ();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		/// <summary>The shape's center and size before scaling; each shape gives its own.</summary>
		internal virtual void GetLocalBox (out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.zero;
		}

		/// <summary>The box in world space: position + center * lossyScale, size * |lossyScale|.</summary>
		internal PhysicsBox worldBox {
			get {
				Vector3 center, size;
				GetLocalBox (out center, out size);
				Vector3 scale = transform.lossyScale;
				Vector3 middle = transform.position + Vector3.Scale (center, scale);
				Vector3 half = Vector3.Scale (size, new Vector3 (System.Math.Abs (scale.x), System.Math.Abs (scale.y), System.Math.Abs (scale.z))) * 0.5f;
				return new PhysicsBox (middle - half, middle + half);
			}
		}

		/// <summary>True when this collider's transform is root or one of root's descendants.</summary>
		internal bool IsUnder (Transform root)
		{
			for (Transform t = transform; t != null; t = t.parent) {
				if (t == root)
					return true;
			}
			return false;
		}
	}
}
