// Stand-in for Unity: UnityEngine.UI.VerticalLayoutGroup, the LayoutGroup a host can add (nothing is laid out).

namespace UnityEngine.UI
{
	public class VerticalLayoutGroup : LayoutGroup
	{
	}
}
