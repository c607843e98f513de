// Stand-in for Unity: UnityEngine.Mathf, float maths as Unity has it.
namespace UnityEngine {
	/// Float maths helpers.
	public static class Mathf {
		public const float PI = 3.14159274f;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 57.29578f;

		/// Linear interpolation, t clamped to 0..1.
		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		public static float Clamp(float value, float min, float max) {
			if (value < min)
				value = min;
			else if (value > max)
				value = max;
			return value;
		}

		public static float Clamp01(float value) {
			if (value < 0f)
				return 0f;
			if (value > 1f)
				return 1f;
			return value;
		}

		public static float Abs(float f) {
			return System.Math.Abs(f);
		}

		public static float Sin(float f) {
			return (float)System.Math.Sin(f);
		}

		public static float Cos(float f) {
			return (float)System.Math.Cos(f);
		}

		public static float Sqrt(float f) {
			return (float)System.Math.Sqrt(f);
		}
	}
}
