// Stand-in for the publisher's ad service (GBNHZshow): ads are not rebuilt; the placement is written to the log.
using UnityEngine;

/// <summary>
/// Ads: shows nothing, only logs the placement asked for.
/// </summary>
public class GBNHZshow {

	public static GBNHZshow Instance { get; } = new GBNHZshow ();

	public void Show (string placement) {
		Debug.Log ("Ad placement (not shown): " + placement);
	}
}
