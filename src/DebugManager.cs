/*
 * Static logging gate: a message prints only when its verbosity level is at most debugLevel.
 * Warnings also need showWarnings, and they still go out through Debug.Log.
 */
using UnityEngine;

public class DebugManager : MonoBehaviour {
	public static int debugLevel = 1;
	public static bool showWarnings = true;

	public static void Log (string message, Object sender, int verboseLevel) {
		if (debugLevel >= verboseLevel) {
			Debug.Log(message, sender);
		}
	}

	public static void LogWarning (string message, Object sender, int verboseLevel) {
		if (showWarnings) {
			Log (message, sender, verboseLevel);
		}
	}
}
