using UnityEngine;

/// <summary>
/// This behaviour has empty Start and Update and does nothing when attached.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
