// Stand-in for Unity: UnityEngine.Events.UnityEvent and UnityAction (runtime listeners only).

using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	/// <summary>
	/// Listeners added at run time; as in Unity they are not serialized, so a clone starts with none.
	/// </summary>
	[System.Serializable]
	public class UnityEvent
	{
		private List<UnityAction> m_Calls;

		private List<UnityAction> calls {
			get {
				if (m_Calls == null)
					m_Calls = new List<UnityAction> ();
				return m_Calls;
			}
		}

		public void AddListener (UnityAction call) { calls.Add (call); }

		/// <summary>Calls the listeners in the order they were added.</summary>
		public void Invoke ()
		{
			foreach (UnityAction call in calls.ToArray ())
				call ();
		}
	}
}
