// Stand-in for Unity: UnityEngine.Sprite, as plain data (a name only).

namespace UnityEngine
{
	public class Sprite : Object
	{
		/// <summary>Not in Unity (which has Sprite.Create): lets a host make a sprite.</summary>
		public Sprite ()
		{
		}
	}
}
