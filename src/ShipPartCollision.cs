using UnityEngine;

/// <summary>
/// Carries no behaviour; attaching it adds no logic to the object.
/// </summary>
public class ShipPartCollision : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
