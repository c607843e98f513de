// Stand-in for Unity: UnityEngine.Mathf, float maths as Unity has it.
namespace UnityEngine {
	/// Float maths helpers.
	public static class Mathf {
		public const float PI = 3.14159274f;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 57.29578f;
		public const float Epsilon = float.Epsilon;
		public const float Infinity = float.PositiveInfinity;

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

		public static int Clamp(int value, int min, int max) {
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

		public static int Abs(int value) {
			return System.Math.Abs(value);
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

		public static float Atan2(float y, float x) {
			return (float)System.Math.Atan2(y, x);
		}

		public static float Min(float a, float b) {
			return a < b ? a : b;
		}

		public static int Min(int a, int b) {
			return a < b ? a : b;
		}

		public static float Max(float a, float b) {
			return a > b ? a : b;
		}

		public static int Max(int a, int b) {
			return a > b ? a : b;
		}

		/// 1 for zero and positive values, -1 for negative ones.
		public static float Sign(float f) {
			return f >= 0f ? 1f : -1f;
		}

		/// True when a and b differ by less than a millionth of the larger one.
		public static bool Approximately(float a, float b) {
			return Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), Epsilon * 8f);
		}

		/// current moved toward target by at most maxDelta.
		public static float MoveTowards(float current, float target, float maxDelta) {
			if (Abs(target - current) <= maxDelta)
				return target;
			return current + Sign(target - current) * maxDelta;
		}
	}
}
