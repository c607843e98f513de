// Stand-in for Unity: UnityEngine.EventSystems.PointerEventData, the data a host passes for a touch.

namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }

		/// <summary>Unity's takes the EventSystem; there is none here.</summary>
		public PointerEventData ()
		{
		}
	}
}
