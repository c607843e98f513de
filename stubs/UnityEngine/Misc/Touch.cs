// Stand-in for Unity: UnityEngine.Touch.
namespace UnityEngine {
	/// One finger on the screen.
	public struct Touch {
		/// Screen position in pixels.
		public Vector2 position { get; set; }
		/// How far it moved since the last frame, in pixels.
		public Vector2 deltaPosition { get; set; }
	}
}
