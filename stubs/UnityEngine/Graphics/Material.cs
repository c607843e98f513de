// Stand-in for Unity: UnityEngine.Material, as plain data (no shader).

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; } = Color.white;

		/// <summary>Not in Unity (which needs a Shader): lets a host make a material.</summary>
		public Material ()
		{
		}

		/// <summary>Copies the source's colour and name.</summary>
		public Material (Material source)
		{
			color = source.color;
			name = source.name;
		}
	}
}
