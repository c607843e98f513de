// Stand-in for Unity: UnityEngine.Animator, as plain data (no animation runs).

using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the parameters the game sets; a trigger reads true once set.
	/// </summary>
	public class Animator : Behaviour
	{
		private Dictionary<string, object> m_Parameters;

		/// <summary>Not Unity's (AnimatorControllerParameter[]): every value set, by name, so a host can read triggers.</summary>
		public Dictionary<string, object> parameters {
			get {
				if (m_Parameters == null)
					m_Parameters = new Dictionary<string, object> ();
				return m_Parameters;
			}
		}

		public void SetTrigger (string name) { parameters [name] = true; }
		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetFloat (string name, float value) { parameters [name] = value; }
		public void SetInteger (string name, int value) { parameters [name] = value; }

		/// <summary>0 for a parameter never set, as Unity gives for an unknown one.</summary>
		public float GetFloat (string name) { return Get<float> (name); }
		public bool GetBool (string name) { return Get<bool> (name); }
		public int GetInteger (string name) { return Get<int> (name); }

		private T Get<T> (string name)
		{
			object value;
			if (parameters.TryGetValue (name, out value) && value is T)
				return (T)value;
			return default (T);
		}
	}
}
