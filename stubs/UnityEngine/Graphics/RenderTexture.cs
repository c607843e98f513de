// Stand-in for Unity: UnityEngine.RenderTexture, as plain data (nothing is rendered into it).

namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		/// <summary>Neither the size nor the depth buffer's bits are kept.</summary>
		public RenderTexture (int width, int height, int depth)
		{
		}
	}
}
