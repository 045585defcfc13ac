using UnityEngine;

public class Levelup : MonoBehaviour {
	public TextMesh level;
	// Use this for initialization
	void Start () {
    	// Shown once at Start and not refreshed afterwards.
    	level.text=PreferenceManager.GetCurrentLevelNumber().ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
