// Stand-in for Unity's player loop: Host, the host's entry (frames, prefabs, the settings the stand-in reads).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// What the Unity player would do around the game's scripts: the host builds a scene with
	/// it and drives the frames.
	public static class Host {
		/// Unscaled seconds per frame (Time.fixedDeltaTime is 0.02 too).
		public static float frameTime = 0.02f;

		/// Application.loadedLevel and SceneManager.GetActiveScene().buildIndex (0 is the menu).
		public static int sceneBuildIndex = 1;

		/// Application.companyName and Application.bundleIdentifier.
		public static string companyName = "", bundleIdentifier = "";

		/// The last address Application.OpenURL was given.
		public static string lastOpenedUrl;

		/// Screen.height.
		public static int screenHeight = 1080;

		/// Every exception a message or coroutine threw (each also went to Debug.LogException).
		public static List<Exception> exceptions = new List<Exception>();

		/// Every GameObject not destroyed, scene objects and prefab assets, in creation order.
		internal static List<GameObject> gameObjects = new List<GameObject>();

		/// The running coroutines, in start order.
		internal static List<Coroutine> coroutines = new List<Coroutine>();

		/// Objects to destroy with the game time they are due.
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();

		/// Game times this close count as equal: float seconds (0.02f, 0.1f) do not add up exactly.
		internal const double Epsilon = 1e-6;

		/// Frames and physics steps run so far.
		internal static int frameCount;
		internal static int fixedStepCount;

		/// Game time the physics steps have reached.
		static double fixedTime;

		/// Drops every scene object and prefab asset (no messages; they compare equal to null),
		/// and puts time, input, exceptions, the drawn gizmos and the settings back. PlayerPrefs stay.
		public static void Reset() {
			foreach (GameObject go in gameObjects.ToArray())
				go.Drop();
			gameObjects.Clear();
			foreach (Coroutine coroutine in coroutines.ToArray())
				coroutine.Stop();
			destroys.Clear();
			frameCount = 0;
			fixedStepCount = 0;
			fixedTime = 0;
			Time.m_Time = 0;
			Time.m_DeltaTime = 0f;
			Time.m_UnscaledDeltaTime = 0f;
			Time.m_RealtimeSinceStartup = 0;
			Time.timeScale = 1f;
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
			Input.touches.Clear();
			exceptions.Clear();
			lastOpenedUrl = null;
			sceneBuildIndex = 1;
			companyName = bundleIdentifier = "";
			screenHeight = 1080;
			Gizmos.cubes.Clear();
			Physics.ResetState();
		}

		/// One frame: time moves on; Start for new behaviours; the physics steps due (FixedUpdate,
		/// Physics.Simulate, WaitForFixedUpdate coroutines); Update; the coroutines due; LateUpdate;
		/// then the destroys due.
		public static void Step() {
			frameCount++;
			Time.m_UnscaledDeltaTime = frameTime;
			Time.m_DeltaTime = frameTime * Time.timeScale;
			Time.m_Time += (double)frameTime * Time.timeScale;
			Time.m_RealtimeSinceStartup += frameTime;

			RunStarts();

			float frameDeltaTime = Time.m_DeltaTime;
			double frameTimeNow = Time.m_Time;
			while (fixedTime + Time.fixedDeltaTime <= frameTimeNow + Epsilon) {
				fixedTime += Time.fixedDeltaTime;
				fixedStepCount++;
				Time.m_DeltaTime = Time.fixedDeltaTime;
				Time.m_Time = fixedTime;
				CallOnRunning("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				ResumeCoroutines(true);
			}
			Time.m_DeltaTime = frameDeltaTime;
			Time.m_Time = frameTimeNow;

			CallOnRunning("Update");
			ResumeCoroutines(false);
			CallOnRunning("LateUpdate");
			RunDestroys();
		}

		/// Step() until that many unscaled seconds have passed.
		public static void Run(float seconds) {
			int frames = (int)Math.Ceiling((double)seconds / frameTime - 1e-4);
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// Turns go and its hierarchy into an asset outside the scene: no messages ever run on it
		/// and FindObjectOfType never sees it; it is made active without messages. Its Instantiate
		/// clones are ordinary scene objects.
		public static GameObject MakePrefab(GameObject go) {
			foreach (GameObject part in go.Hierarchy()) {
				part.isAsset = true;
				foreach (Component c in part.components) {
					MonoBehaviour behaviour = c as MonoBehaviour;
					if (behaviour != null)
						behaviour.StopRoutines();
				}
			}
			go.selfActive = true;
			return go;
		}

		/// CrossPlatformInputManager.GetAxis(name) returns value from now on.
		public static void SetAxis(string name, float value) {
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes[name] = value;
		}

		/// Input.touchCount and Input.GetTouch give these touches from now on.
		public static void SetTouches(params Touch[] touches) {
			Input.touches.Clear();
			Input.touches.AddRange(touches);
		}

		/// An exception a message or coroutine threw: logged and kept, and the frame goes on.
		internal static void Report(Exception exception) {
			Debug.LogException(exception);
			exceptions.Add(exception);
		}

		/// The MonoBehaviours of the scene (not assets), object by object.
		static List<MonoBehaviour> SceneBehaviours() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in gameObjects.ToArray()) {
				if (go.isAsset)
					continue;
				foreach (Component c in go.components) {
					MonoBehaviour behaviour = c as MonoBehaviour;
					if (behaviour != null)
						all.Add(behaviour);
				}
			}
			return all;
		}

		/// Start once for every enabled behaviour on an active object, until no new one appears.
		static void RunStarts() {
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour behaviour in SceneBehaviours()) {
					if (!behaviour.started && behaviour.onEnabled && !behaviour.destroyed) {
						behaviour.started = true;
						behaviour.Call("Start", null);
						any = true;
					}
				}
			}
		}

		/// The message on every started behaviour that is enabled on an active object.
		static void CallOnRunning(string message) {
			foreach (MonoBehaviour behaviour in SceneBehaviours()) {
				if (behaviour.started && behaviour.onEnabled && !behaviour.destroyed)
					behaviour.Call(message, null);
			}
		}

		static void ResumeCoroutines(bool physicsStep) {
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (!coroutine.done && coroutine.Due(physicsStep))
					coroutine.Advance();
			}
		}

		/// The destroys due by now, including those that OnDestroy asks for.
		static void RunDestroys() {
			for (int i = 0; i < destroys.Count; i++) {
				if (destroys[i].Value > Time.m_Time + Epsilon)
					continue;
				Object obj = destroys[i].Key;
				destroys.RemoveAt(i);
				i--;
				DestroyNow(obj);
			}
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed)
				return;
			if (obj is GameObject)
				((GameObject)obj).DestroyNow();
			else if (obj is Component)
				((Component)obj).gameObject.DestroyComponentNow((Component)obj);
			else
				obj.destroyed = true;
		}
	}
}
