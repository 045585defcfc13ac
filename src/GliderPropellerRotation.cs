using UnityEngine;

public class GliderPropellerRotation : MonoBehaviour {

	public float RotorRotationSpeed = 1000f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Spins about local up at 1000 degrees per second by default.
		transform.Rotate(Vector3.up, RotorRotationSpeed * Time.deltaTime);		
	}
}
