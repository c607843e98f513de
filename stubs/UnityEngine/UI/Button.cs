// Stand-in for Unity: UnityEngine.UI.Button; a host presses it as a tap does, with OnPointerClick.

using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent ();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }

		/// A tap: onClick runs only while the button is shown, enabled and interactable.
		public void OnPointerClick (PointerEventData eventData)
		{
			if (enabled && gameObject.activeInHierarchy && interactable)
				m_OnClick.Invoke ();
		}
	}
}
