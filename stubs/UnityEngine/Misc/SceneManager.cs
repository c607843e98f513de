// Stand-in for Unity: UnityEngine.SceneManagement (SceneManager and Scene); the host sets the scene's build index.
namespace UnityEngine.SceneManagement {
	/// The scenes.
	public static class SceneManager {
		public static Scene GetActiveScene() {
			return new Scene();
		}
	}

	/// A scene.
	public struct Scene {
		/// The build index (0 is the menu), as Host.sceneBuildIndex.
		public int buildIndex { get { return Host.sceneBuildIndex; } }
	}
}
