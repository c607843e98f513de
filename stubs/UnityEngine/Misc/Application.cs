// Stand-in for Unity: UnityEngine.Application, reading what the host set in Host.
namespace UnityEngine {
	/// The running application.
	public static class Application {
		/// The build index of the scene (0 is the menu), as Host.sceneBuildIndex.
		public static int loadedLevel { get { return Host.sceneBuildIndex; } }

		public static string companyName { get { return Host.companyName; } }

		public static string bundleIdentifier { get { return Host.bundleIdentifier; } }

		/// Prints the address and keeps it in Host.lastOpenedUrl; nothing is opened.
		public static void OpenURL(string url) {
			System.Console.Out.WriteLine("OpenURL: " + url);
			Host.lastOpenedUrl = url;
		}
	}
}
