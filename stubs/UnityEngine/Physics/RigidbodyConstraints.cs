// Stand-in for Unity: UnityEngine.RigidbodyConstraints (Unity's values).

namespace UnityEngine
{
	/// <summary>
	/// Axes a Rigidbody may not move along (rotation flags are kept but have no effect here).
	/// </summary>
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}
}
