// Stand-in for Unity: UnityEngine.Rect, a 2D rectangle.
namespace UnityEngine {
	/// A rectangle by its corner (x, y) and its size.
	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
