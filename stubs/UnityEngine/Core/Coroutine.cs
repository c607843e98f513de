// Stand-in for Unity: UnityEngine.Coroutine, a routine a MonoBehaviour runs over several frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// A running routine. A yielded IEnumerator runs nested to its end first; null or any other
	/// value waits for the next frame; WaitForSeconds for game time; WaitForFixedUpdate for the
	/// next physics step; a yielded Coroutine until it ends.
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		/// The routine and the nested ones it yielded; the top one runs.
		Stack<IEnumerator> routines = new Stack<IEnumerator>();
		/// Ended, stopped or failed.
		internal bool done;
		/// What the routine last yielded.
		object waitingFor;
		/// Host.frameCount and Host.fixedStepCount when it yielded.
		int frame;
		int fixedStep;
		/// The game time a WaitForSeconds ends.
		double resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			routines.Push(routine);
		}

		/// True when the wait is over: in the physics step for WaitForFixedUpdate, after Update for the rest.
		internal bool Due(bool physicsStep) {
			if (waitingFor is WaitForFixedUpdate)
				return physicsStep && fixedStep < Host.fixedStepCount;
			if (physicsStep)
				return false;
			if (waitingFor is Coroutine)
				return ((Coroutine)waitingFor).done;
			if (waitingFor is WaitForSeconds)
				return frame < Host.frameCount && Time.m_Time + Host.Epsilon >= resumeAt;
			return frame < Host.frameCount;
		}

		/// Runs the routine up to its next yield (or its end).
		internal void Advance() {
			while (!done) {
				IEnumerator top = routines.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Host.Report(e);
					Stop();
					return;
				}
				if (done)
					return;
				if (!more) {
					routines.Pop();
					if (routines.Count == 0) {
						Stop();
						return;
					}
					continue;
				}
				object value = top.Current;
				if (value is IEnumerator) {
					routines.Push((IEnumerator)value);
					continue;
				}
				waitingFor = value;
				frame = Host.frameCount;
				fixedStep = Host.fixedStepCount;
				if (value is WaitForSeconds)
					resumeAt = Time.m_Time + ((WaitForSeconds)value).seconds;
				return;
			}
		}

		internal void Stop() {
			done = true;
			Host.coroutines.Remove(this);
		}
	}
}
