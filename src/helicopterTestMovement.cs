/*
 * Moves a test helicopter from inspector flags checked every frame, in its own local axes at Speed
 * units per second. Back wins over Ahead, and Left wins over Right. IsDestroy overrides all of
 * these: it raises the speed, turns on the fire object, drifts the helicopter left and ahead, and
 * repeats a three-second rotor speed sequence.
 */
using UnityEngine;
using System.Collections;

public class helicopterTestMovement : MonoBehaviour {
	public bool IsBack = false;
	public bool IsAhead = false;
	public bool IsLeft = false;
	public bool IsRight = false;
	public bool IsDestroy = false;
	public bool IsDamaged = false;
	public GameObject Fire;
	public GameObject Splinters;
	public RotorRotation RotorRotationScript;
	public float Speed = 20;
	
	private bool IsAnimatingRotorMalfunction = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsBack)
		{
			MoveBack ();
		}
		else if (IsAhead)
		{
			MoveAhead ();
		}
		
		if (IsLeft)
		{
			StrafeLeft();
		}
		else if (IsRight)
		{
			StrafeRight ();
		}
		
		if (IsDamaged)
		{
		}
		
		if (IsDestroy)
		{
			Speed = 60;
			Fire.SetActive (true);
			// These calls add to any flagged movement above, so the helicopter can move more than
			// once in a frame.
			StrafeLeft ();
			MoveAhead ();
			
			// The flag stops overlapping sequences, and a new sequence starts once the previous
			// one ends.
			if (!IsAnimatingRotorMalfunction)
			{
				StartCoroutine(RotorMalfunction());
			}
		}
	}
	
	IEnumerator RotorMalfunction()
	{
		IsAnimatingRotorMalfunction = true;
		// Fast spin, then slow, then reversed, one second each.
		RotorRotationScript.RotorRotationSpeed = 500;
		yield return new WaitForSeconds(1);		
		RotorRotationScript.RotorRotationSpeed = 100;
		
		yield return new WaitForSeconds(1);
		RotorRotationScript.RotorRotationSpeed = -500;
		yield return new WaitForSeconds(1);
		IsAnimatingRotorMalfunction = false;
	}
	
	void MoveAhead()
	{
		// Local down counts as ahead, so the model's forward axis is its local -Y.
		transform.Translate (Vector3.down * Speed * Time.deltaTime);
	}
	
	void MoveBack()
	{
		transform.Translate (Vector3.up * Speed * Time.deltaTime);
	}
	
	void StrafeLeft()
	{
		transform.Translate (Vector3.left * Speed * Time.deltaTime);
	}
	
	void StrafeRight()
	{
		transform.Translate (Vector3.right * Speed * Time.deltaTime);
	}
}
