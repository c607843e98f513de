// Stand-in for Unity: UnityEngine.UI.ScrollRect, as plain data (the position is only stored).

namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		[SerializeField] private RectTransform m_Content;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }

		public float horizontalNormalizedPosition { get; set; }
	}
}
