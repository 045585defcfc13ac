using UnityEngine;

public class RotorRotation : MonoBehaviour {

	public float RotorRotationSpeed = 1000f;
	public Vector3 axis = Vector3.back;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Spins about the given local axis, by default back, at RotorRotationSpeed degrees per
		// second.
		transform.Rotate(axis, RotorRotationSpeed * Time.deltaTime);		
	}
}
