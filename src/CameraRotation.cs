using UnityEngine;

public class CameraRotation : MonoBehaviour {
	public Transform Target;
	public float Speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits Target about the world Y axis at Speed degrees per second.
		transform.RotateAround (Target.transform.position, Vector3.up, Speed * Time.deltaTime);
	}
}
