// Stand-in for Unity: UnityEngine.Random, one seedable generator for the whole process.
namespace UnityEngine {
	/// Random numbers; InitState makes them repeatable.
	public static class Random {
		static System.Random generator = new System.Random();

		/// Restarts the generator from seed.
		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		/// A float in 0..1, both ends included.
		public static float value {
			get { return generator.Next(16777217) / 16777216f; }
		}

		/// An int from min up to max, max excluded; min when they are equal.
		public static int Range(int min, int max) {
			if (min < max)
				return generator.Next(min, max);
			if (min > max)
				return generator.Next(max + 1, min + 1);
			return min;
		}

		/// A float from min to max, both ends included.
		public static float Range(float min, float max) {
			float t = value;
			return t * max + (1f - t) * min;
		}
	}
}
