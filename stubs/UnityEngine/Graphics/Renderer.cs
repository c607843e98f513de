// Stand-in for Unity: UnityEngine.Renderer, as plain data (nothing is drawn).

namespace UnityEngine
{
	/// <summary>
	/// Holds a material and reports a box for its object.
	/// </summary>
	public class Renderer : Component
	{
		[SerializeField] private Material m_SharedMaterial;

		/// <summary>The copy this renderer made for itself on the first read of material.</summary>
		private Material m_Instance;

		public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; } }

		/// <summary>
		/// As in Unity, the first read copies sharedMaterial into this renderer's own instance and
		/// puts it in sharedMaterial's place; later reads return that instance.
		/// </summary>
		public Material material {
			get {
				if (m_SharedMaterial != null && !object.ReferenceEquals (m_SharedMaterial, m_Instance)) {
					m_Instance = new Material (m_SharedMaterial);
					m_Instance.name = m_SharedMaterial.name + " (Instance)";
					m_SharedMaterial = m_Instance;
				}
				return m_SharedMaterial;
			}
		}

		/// <summary>A unit cube at the transform's position, scaled by lossyScale.</summary>
		public Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}
}
