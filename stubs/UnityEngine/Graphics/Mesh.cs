// Stand-in for Unity: UnityEngine.Mesh, as plain data (a name only).

namespace UnityEngine
{
	public class Mesh : Object
	{
		public Mesh ()
		{
		}
	}
}
