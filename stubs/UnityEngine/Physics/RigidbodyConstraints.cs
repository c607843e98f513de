// Stand-in for Unity: UnityEngine.RigidbodyConstraints (Unity's values).

namespace UnityEngine
{
	/// <summary>
	/// Axes a Rigidbody may not move along (FreezeAll's rotation bits have no effect here).
	/// </summary>
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezeAll = 126
	}
}
