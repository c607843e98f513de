// Stand-in for Unity: UnityEngine.AudioClip, as plain data (a name only).

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
