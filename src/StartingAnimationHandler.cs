using UnityEngine;
using System.Collections;

/// <summary>
/// Enables the assigned Cannon component four seconds after this object's Start runs.
/// </summary>
public class StartingAnimationHandler : MonoBehaviour {
	public PlayerControlScript player;
	public Cannon cannon;
	// Use this for initialization
	void Start () {
		StartCoroutine(startAfterDelay());
	}

	IEnumerator startAfterDelay(){
		yield return new WaitForSeconds(4.0f);
		cannon.enabled = true;
	}
}
