// Stand-in for Unity: UnityEngine.SkinnedMeshRenderer, as plain data.

namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] private Mesh m_Mesh;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}
}
