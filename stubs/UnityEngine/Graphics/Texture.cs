// Stand-in for Unity: UnityEngine.Texture, as plain data.

namespace UnityEngine
{
	public class Texture : Object
	{
		protected Texture ()
		{
		}
	}
}
