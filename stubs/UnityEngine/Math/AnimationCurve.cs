// Stand-in for Unity: UnityEngine.AnimationCurve, evaluated as straight lines between its keys.
using System.Linq;

namespace UnityEngine {
	/// A curve through keys (time, value); linear between keys, flat before the first and after the last.
	[System.Serializable]
	public class AnimationCurve {
		[SerializeField]
		Keyframe[] m_Keys;

		/// A curve with no keys.
		public AnimationCurve() {
			m_Keys = new Keyframe[0];
		}

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		/// A copy of the keys, in time order; setting them sorts them by time.
		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone(); }
			set { m_Keys = value.OrderBy(k => k.time).ToArray(); }
		}

		/// A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		/// The curve's value at time; 0 when it has no keys.
		public float Evaluate(float time) {
			if (m_Keys.Length == 0)
				return 0f;
			if (time <= m_Keys[0].time)
				return m_Keys[0].value;
			int last = m_Keys.Length - 1;
			if (time >= m_Keys[last].time)
				return m_Keys[last].value;
			int i = 1;
			while (m_Keys[i].time < time)
				i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			return a.value + (b.value - a.value) * ((time - a.time) / (b.time - a.time));
		}
	}
}
