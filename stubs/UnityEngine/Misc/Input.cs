// Stand-in for Unity: UnityEngine.Input, the touches the host set through Host.SetTouches.
using System.Collections.Generic;

namespace UnityEngine {
	/// Touch input.
	public static class Input {
		/// The touches of this frame; Host.SetTouches fills it.
		internal static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}
}
