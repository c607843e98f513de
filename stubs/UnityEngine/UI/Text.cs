// Stand-in for Unity: UnityEngine.UI.Text, as plain data.

namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		[SerializeField] private string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value; } }
	}
}
