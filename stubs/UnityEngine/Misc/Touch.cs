// Stand-in for Unity: UnityEngine.Touch and UnityEngine.TouchPhase.
namespace UnityEngine {
	/// One finger on the screen.
	public struct Touch {
		/// Screen position in pixels.
		public Vector2 position { get; set; }
		/// How far it moved since the last frame, in pixels.
		public Vector2 deltaPosition { get; set; }
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// Where a touch is in its life.
	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
