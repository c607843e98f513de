// Stand-in for Unity: UnityEngine.Gizmos, as plain data (the cubes drawn are listed, not drawn).

using System.Collections.Generic;

namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;

		/// <summary>Not in Unity: the centre of every DrawCube call; a host clears it.</summary>
		public static List<Vector3> cubes = new List<Vector3> ();

		public static void DrawCube (Vector3 center, Vector3 size)
		{
			cubes.Add (center);
		}
	}
}
