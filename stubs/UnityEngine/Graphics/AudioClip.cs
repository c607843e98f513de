// Stand-in for Unity: UnityEngine.AudioClip, as plain data (a name only).

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Not in Unity (which has AudioClip.Create): lets a host make a clip.</summary>
		public AudioClip ()
		{
		}
	}
}
