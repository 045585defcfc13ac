using UnityEngine;

public class UI2dRotation : MonoBehaviour {

	public float RotationSpeed;
	public Vector3 RotationAxis;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime keeps the speed per second steady whatever the frame rate.
		transform.Rotate (RotationAxis*RotationSpeed * Time.deltaTime);
	}
}
