using UnityEngine;

public class SpaceCarrierScript : MonoBehaviour {
	public GameObject source;
	// Use this for initialization
	void Start () {
		// The integer Range excludes 2, so r is 0 or 1. Choosing child 1 also makes Runway1 spawn
		// from the right.
		int r = UnityEngine.Random.Range(0,2);
		gameObject.GetComponent<RandomMovement>().source = source.transform.GetChild(r).gameObject;

		if(r==1){
			GameObject runway = gameObject.transform.FindChild("Runway1").gameObject;
			runway.GetComponent<CarrierSpawnerScript>().setSpawnFromRight(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
