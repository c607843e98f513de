// Stand-in for Unity: UnityEngine.UI.Graphic, as plain data (nothing is drawn).

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField] private Color m_Color = Color.white;

		public Color color { get { return m_Color; } set { m_Color = value; } }

		/// <summary>The object's RectTransform; one replaces a plain Transform on first use.</summary>
		public RectTransform rectTransform {
			get { return gameObject.GetComponent<RectTransform> () ?? gameObject.AddComponent<RectTransform> (); }
		}
	}
}
