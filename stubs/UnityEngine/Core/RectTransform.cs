// Stand-in for Unity: UnityEngine.RectTransform, a UI object's transform, as plain data.
namespace UnityEngine {
	/// A Transform with a UI rectangle's size and anchored position (kept only; no layout runs).
	public sealed class RectTransform : Transform {
		[SerializeField] private Vector2 m_SizeDelta;
		[SerializeField] private Vector2 m_AnchoredPosition;

		internal RectTransform() {
		}

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; } }
	}
}
