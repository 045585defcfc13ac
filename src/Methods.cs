using System.Collections;
using UnityEngine;

public static class Methods {

	public static bool isSoundEnabled {
		get { return PlayerPreferenceManager.IsSoundOn (); }
	}

	// Counts text up from "from" to "to" over the seconds, in a coroutine on host.
	public static void AnimateText (MonoBehaviour host, TextMesh text, int from, int to, float seconds) {
		host.StartCoroutine (CountText (text, from, to, seconds));
	}

	static IEnumerator CountText (TextMesh text, int from, int to, float seconds) {
		for (float t = 0f; t < seconds; t += Time.deltaTime) {
			text.text = ((int)Mathf.Lerp (from, to, t / seconds)).ToString ();
			yield return null;
		}
		text.text = to.ToString ();
	}
}
