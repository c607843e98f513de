// Stand-in for the publisher's analytics service (LANRIDORFlurry): each event is written to the log.
using UnityEngine;

/// <summary>
/// Analytics events, written to the log.
/// </summary>
public class LANRIDORFlurry {

	public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry ();

	public void pSetEventStr (string eventName) {
		Debug.Log ("Analytics event: " + eventName);
	}

	public void pSetEventKeyVal (string eventName, string value) {
		Debug.Log ("Analytics event: " + eventName + " = " + value);
	}

	public void pSetEventNameKeyVal (string eventName, string key, string value) {
		Debug.Log ("Analytics event: " + eventName + ", " + key + " = " + value);
	}
}
