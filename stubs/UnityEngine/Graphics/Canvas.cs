// Stand-in for Unity: UnityEngine.Canvas, as plain data.

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		[SerializeField] private Camera m_Camera;

		public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
	}
}
