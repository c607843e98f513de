// Stand-in for Unity: UnityEngine.RenderTexture, as plain data (nothing is rendered into it).

namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public int width { get; set; }
		public int height { get; set; }

		/// <summary>The depth buffer's bits are not kept.</summary>
		public RenderTexture (int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}
}
