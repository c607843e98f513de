// Stand-in for Unity: UnityEngine.CollisionFlags.

namespace UnityEngine
{
	/// <summary>
	/// Which sides of a CharacterController were blocked during a Move.
	/// </summary>
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}
}
