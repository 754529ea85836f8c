/*
 * Writes a message to Unity's log through Debug.Log.
 */
using UnityEngine;

public static class Utils {
	public static void Log(string _message) {
		Debug.Log(_message);
	}
}
