// Stand-in for Unity: UnityEngine.AudioSource, as plain data (no sound; a clip plays until stopped or paused).

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		[SerializeField] private AudioClip m_Clip;
		[SerializeField] private float m_Volume = 1f;

		private bool m_Playing;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }

		/// <summary>Clamped to 0..1, as Unity does.</summary>
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01 (value); } }

		public bool isPlaying { get { return m_Playing; } }

		public void Pause () { m_Playing = false; }
		public void UnPause () { m_Playing = true; }

		/// <summary>Leaves isPlaying as it is.</summary>
		public void PlayOneShot (AudioClip clip) { }
	}
}
