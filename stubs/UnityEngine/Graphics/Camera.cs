// Stand-in for Unity: UnityEngine.Camera, as plain data (nothing is rendered).

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] private float m_OrthographicSize = 5f;
		[SerializeField] private RenderTexture m_TargetTexture;

		/// <summary>The first enabled camera tagged "MainCamera" in the scene, or null.</summary>
		public static Camera main {
			get {
				foreach (Camera camera in FindObjectsOfType<Camera> ()) {
					if (camera.enabled && camera.CompareTag ("MainCamera"))
						return camera;
				}
				return null;
			}
		}

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }
	}
}
