// Stand-in for Unity: UnityEngine.EventSystems.BaseEventData.

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		/// <summary>Unity's takes the EventSystem; there is none here.</summary>
		public BaseEventData ()
		{
		}
	}
}
