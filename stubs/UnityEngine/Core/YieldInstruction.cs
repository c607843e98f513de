// Stand-in for Unity: UnityEngine.YieldInstruction, WaitForSeconds and WaitForFixedUpdate, what a coroutine yields to wait.
namespace UnityEngine {
	/// Base of the values a coroutine yields to wait.
	public class YieldInstruction {
	}

	/// Waits that many seconds of game time (scaled; it stalls while timeScale is 0).
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// Waits until after the next physics step.
	public sealed class WaitForFixedUpdate : YieldInstruction {
	}
}
