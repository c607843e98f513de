// Stand-in for Unity: UnityEngine.QueryTriggerInteraction.

namespace UnityEngine
{
	/// <summary>
	/// Whether a cast hits trigger colliders. UseGlobal hits them, as Unity's default setting does.
	/// </summary>
	public enum QueryTriggerInteraction
	{
		UseGlobal = 0,
		Ignore = 1,
		Collide = 2
	}
}
