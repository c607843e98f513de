// Stand-in for Unity: UnityEngine.MeshRenderer, as plain data.

namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
