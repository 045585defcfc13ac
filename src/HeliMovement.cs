/*
 * Flies the player helicopter forward along its local z at Speed and strafes it by the Horizontal
 * input axis at StrafingSpeed. It keeps x within ±XBound and drags the Ground object along in
 * 100-unit steps.
 */
using UnityEngine;

public class HeliMovement : MonoBehaviour {
	
	public Transform Ground;
	public float Speed = 10f;
	public float StrafingSpeed = 10f;
	public float StrafeAngle = 5f;
	public float XBound = 30f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3(0,0,1) * Speed * Time.deltaTime);
		transform.Translate(new Vector3(Input.GetAxis("Horizontal"),0,0) * Time.deltaTime * StrafingSpeed);
		
		if(transform.position.x > XBound)
		{
			transform.position = new Vector3(XBound, transform.position.y, transform.position.z);
		}
		if(transform.position.x < -1 * XBound)
		{
			transform.position = new Vector3(-1 * XBound, transform.position.y, transform.position.z);
		}
		if(Input.GetAxis("Horizontal") == 0)
		{
			// Mathf.Lerp with t = 1 returns 0, so with no input the rotation resets to identity.
			transform.rotation = Quaternion.AngleAxis(Mathf.Lerp(transform.rotation.y,0,1),Vector3.up);	
		}
		// Rounds z to the nearest multiple of 100. At z = 149, (149 + 50) / 100 truncates to 1,
		// giving 100; at z = 151 it gives 200.
		Ground.position = new Vector3( 0, 0, (int)((transform.position.z + 50) / 100) * 100 );
		
	}
	
	void StrafeAnim()
	{
		transform.Rotate(Vector3.up, Speed * Time.deltaTime * Input.GetAxis("Horizontal") * (-1));
		if(transform.rotation.y > Mathf.PI /180 * StrafeAngle)
		{
		transform.rotation = Quaternion.AngleAxis (StrafeAngle, Vector3.up);
		}
		if(transform.rotation.y < -Mathf.PI /180* StrafeAngle)
		{
			transform.rotation = Quaternion.AngleAxis (-1 * StrafeAngle, Vector3.up);
		}
	}
	
	
}
