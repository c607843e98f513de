// Stand-in for Unity's physics: no Unity type of this name; the axis-aligned box the stand-in's physics works with.

namespace UnityEngine
{
	/// <summary>
	/// A box between min and max in world space, read by axis (0 = x, 1 = y, 2 = z).
	/// </summary>
	internal struct PhysicsBox
	{
		public Vector3 min;
		public Vector3 max;

		public PhysicsBox (Vector3 min, Vector3 max)
		{
			this.min = min;
			this.max = max;
		}

		public float Min (int axis) { return Get (min, axis); }
		public float Max (int axis) { return Get (max, axis); }

		/// <summary>The box moved by distance along axis.</summary>
		public PhysicsBox Shifted (int axis, float distance)
		{
			Vector3 offset = With (Vector3.zero, axis, distance);
			return new PhysicsBox (min + offset, max + offset);
		}

		/// <summary>The box grown by amount on every side.</summary>
		public PhysicsBox Grown (float amount)
		{
			Vector3 grow = Vector3.one * amount;
			return new PhysicsBox (min - grow, max + grow);
		}

		/// <summary>True when the boxes share volume, or come within gap of each other on every axis.</summary>
		public bool Overlaps (PhysicsBox other, float gap)
		{
			for (int axis = 0; axis < 3; axis++) {
				if (!(Min (axis) < other.Max (axis) + gap && other.Min (axis) < Max (axis) + gap))
					return false;
			}
			return true;
		}

		public static float Get (Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		public static Vector3 With (Vector3 v, int axis, float value)
		{
			if (axis == 0)
				v.x = value;
			else if (axis == 1)
				v.y = value;
			else
				v.z = value;
			return v;
		}
	}
}
