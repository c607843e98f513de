// Stand-in for Unity: UnityEngine.Screen, the size the host set in Host.
namespace UnityEngine {
	/// The screen in pixels.
	public static class Screen {
		public static int height { get { return Host.screenHeight; } }
	}
}
