// Stand-in for Unity: UnityEngine.Rect, a 2D rectangle.
namespace UnityEngine {
	/// A rectangle (the game only declares a field of this type).
	public struct Rect {
	}
}
