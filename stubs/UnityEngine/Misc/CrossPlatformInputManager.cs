// Stand-in for Unity's Standard Assets: UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager, axes set by the host.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput {
	/// The virtual joystick's axes.
	public static class CrossPlatformInputManager {
		/// Axis values by name; Host.SetAxis writes them.
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// The axis's value, 0 when the host never set it.
		public static float GetAxis(string name) {
			float value;
			return axes.TryGetValue(name, out value) ? value : 0f;
		}
	}
}
