// Stand-in for Unity: UnityEngine.Time, the clock Host.Step advances.
namespace UnityEngine {
	/// Game and real time. Host.Step moves them one frame at a time.
	public static class Time {
		/// Game and real time are summed in double so that long runs do not drift.
		internal static double m_Time;
		internal static float m_DeltaTime;
		internal static float m_UnscaledDeltaTime;
		internal static double m_RealtimeSinceStartup;

		/// Game time of this frame in seconds (scaled; the physics step's own time inside FixedUpdate).
		public static float time { get { return (float)m_Time; } }

		/// Game seconds since the last frame (fixedDeltaTime inside FixedUpdate).
		public static float deltaTime { get { return m_DeltaTime; } }

		public static float fixedDeltaTime { get { return 0.02f; } }

		/// Real seconds since the last frame, not scaled.
		public static float unscaledDeltaTime { get { return m_UnscaledDeltaTime; } }

		/// Real time, simulated: Host.frameTime per frame.
		public static float realtimeSinceStartup { get { return (float)m_RealtimeSinceStartup; } }

		/// Scales game time; 0 stops it.
		public static float timeScale { get; set; } = 1f;
	}
}
