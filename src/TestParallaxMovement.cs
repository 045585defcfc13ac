using UnityEngine;

public class TestParallaxMovement : MonoBehaviour {
    public float Speed = 100f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along the local forward axis at Speed units per second.
        transform.Translate(Vector3.forward * Speed * Time.deltaTime);
    }
}
