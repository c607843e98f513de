// Stand-in for Unity: UnityEngine.LayerMask, with the layers the game names.

namespace UnityEngine
{
	/// <summary>
	/// A bit mask of layers (bit n is layer n); converts to and from int.
	/// </summary>
	public struct LayerMask
	{
		/// <summary>The project's layers by number; unnamed numbers are null.</summary>
		private static readonly string[] s_Names = {
			"Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ground"
		};

		private int m_Mask;

		public static implicit operator int (LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask (int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		/// <summary>The layer number of a name, or -1 for a name the project does not have.</summary>
		public static int NameToLayer (string layerName)
		{
			for (int i = 0; i < s_Names.Length; i++) {
				if (s_Names [i] != null && s_Names [i] == layerName)
					return i;
			}
			return -1;
		}
	}
}
