using UnityEngine;

public class EnemyGliderMove : MonoBehaviour {

	public float Speed = 50.0f;
	public bool isLeft = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Direction is fixed per instance by isLeft; the glider never changes side on its own.
		if(isLeft)
			StrafeLeft();
		else
			StrafeRight();
			
	}
	
	void StrafeLeft()
	{
		// Translate defaults to local space, so "left" follows the glider's own orientation.
		transform.Translate(Vector3.left * Speed * Time.deltaTime);
	}

	void StrafeRight()
	{
		transform.Translate(Vector3.right * Speed * Time.deltaTime);
	}
	
}
