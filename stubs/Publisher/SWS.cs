// Stand-in for the waypoint package's namespace (SWS): empty, so that `using SWS;` compiles.

namespace SWS {
	/// <summary>
	/// Placeholder that makes the namespace exist; nothing of the package is used.
	/// </summary>
	internal class Placeholder {
	}
}
