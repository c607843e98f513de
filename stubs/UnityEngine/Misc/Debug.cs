// Stand-in for Unity: UnityEngine.Debug, logging to the console; drawing calls do nothing.
namespace UnityEngine {
	/// Console logging.
	public static class Debug {
		/// Writes the message to standard output.
		public static void Log(object message) {
			System.Console.Out.WriteLine(message);
		}

		/// Writes the message to standard error.
		public static void LogError(object message) {
			System.Console.Error.WriteLine(message);
		}

		/// Writes the exception to standard error.
		public static void LogException(System.Exception exception) {
			System.Console.Error.WriteLine(exception);
		}

		/// Draws nothing: there is no scene view.
		public static void DrawRay(Vector3 start, Vector3 dir) {
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) {
		}
	}
}
