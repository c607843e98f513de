// Stand-in for Unity: UnityEngine.PlayerPrefs, kept in memory for the life of the process.
using System.Collections.Generic;

namespace UnityEngine {
	/// Saved ints and floats by key; a key holds one value of one type.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		/// The int under key, or defaultValue when there is none (or it is not an int).
		public static int GetInt(string key, int defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		/// The float under key, or defaultValue when there is none (or it is not a float).
		public static float GetFloat(string key, float defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static float GetFloat(string key) {
			return GetFloat(key, 0f);
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		/// Forgets every key: a fresh start.
		public static void DeleteAll() {
			values.Clear();
		}
	}
}
