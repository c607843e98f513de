// Stand-in for Unity: UnityEngine.MonoBehaviour, the game's scripts: messages by name and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// A script. Its messages (Awake, OnEnable, Start, Update, ...) are found by name, private and
	/// inherited ones included, the most derived one winning.
	public class MonoBehaviour : Behaviour {
		/// Awake has run.
		internal bool awoken;
		/// OnEnable has run and OnDisable not since: the behaviour is enabled on an active object.
		internal bool onEnabled;
		/// Start has run (or is running).
		internal bool started;

		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// Runs the routine's first step now; later steps as its yields say (see Host.Step).
		/// On an inactive object it logs an error and returns null, as Unity does.
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			Host.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine) {
			routine.Stop();
		}

		/// Stops every coroutine this behaviour started.
		internal void StopRoutines() {
			foreach (Coroutine coroutine in Host.coroutines.ToArray()) {
				if ((object)coroutine.owner == this)
					coroutine.Stop();
			}
		}

		/// Awake the first time, then OnEnable if enabled (the object has just become active, or
		/// the behaviour was added to an active object).
		internal void Wake() {
			if (destroyed)
				return;
			if (!awoken) {
				awoken = true;
				Call("Awake", null);
			}
			if (!destroyed && enabled && !onEnabled && gameObject.activeInHierarchy) {
				onEnabled = true;
				Call("OnEnable", null);
			}
		}

		/// The object stopped being active (or is being destroyed): coroutines stop, OnDisable runs.
		internal void Sleep() {
			StopRoutines();
			if (onEnabled) {
				onEnabled = false;
				Call("OnDisable", null);
			}
		}

		internal override void EnabledChanged() {
			if (!awoken || destroyed || IsAsset(this))
				return;
			if (enabled && !onEnabled && gameObject.activeInHierarchy) {
				onEnabled = true;
				Call("OnEnable", null);
			} else if (!enabled && onEnabled) {
				onEnabled = false;
				Call("OnDisable", null);
			}
		}

		/// Calls the message if this behaviour has it: with arg if it takes one parameter, else with
		/// none. An exception is logged and kept in Host.exceptions, and the caller goes on.
		internal void Call(string message, object arg) {
			MethodInfo method = FindMessage(GetType(), message);
			if (method == null)
				return;
			object[] args = method.GetParameters().Length == 1 ? new object[] { arg } : null;
			try {
				method.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Host.Report(e.InnerException);
			}
		}

		/// The most derived method of that name with at most one parameter, private ones included.
		static MethodInfo FindMessage(Type type, string message) {
			MethodInfo found;
			if (messages.TryGetValue((type, message), out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (method.Name == message && method.GetParameters().Length <= 1 && !method.IsGenericMethodDefinition) {
						found = method;
						break;
					}
				}
			}
			messages[(type, message)] = found;
			return found;
		}
	}
}
