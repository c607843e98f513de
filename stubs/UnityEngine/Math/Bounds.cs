// Stand-in for Unity: UnityEngine.Bounds, an axis-aligned box.
namespace UnityEngine {
	/// An axis-aligned box; only its extents (half the size) are kept, as only its size is read.
	public struct Bounds {
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size) {
			m_Extents = size * 0.5f;
		}

		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
	}
}
