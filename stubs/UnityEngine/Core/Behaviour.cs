// Stand-in for Unity: UnityEngine.Behaviour, a component that can be switched on and off.
namespace UnityEngine {
	/// A component with an enabled switch.
	public class Behaviour : Component {
		[SerializeField] private bool m_Enabled = true;

		/// For a MonoBehaviour on an active object, switching runs OnEnable or OnDisable.
		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				EnabledChanged();
			}
		}

		internal virtual void EnabledChanged() {
		}
	}
}
