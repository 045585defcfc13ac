/*
 * Plays the named clip on this object's Animation component.
 */
using UnityEngine;

public class SoldierAnimScript : MonoBehaviour {

	public void setAnimState (string state) {
		GetComponent<Animation>().Play(state);
	}
}
