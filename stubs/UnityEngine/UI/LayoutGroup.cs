// Stand-in for Unity: UnityEngine.UI.LayoutGroup (nothing is laid out).

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : MonoBehaviour
	{
	}
}
