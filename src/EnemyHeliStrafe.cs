/*
 * Banks an enemy helicopter toward its motion. Each frame it compares the position with the one
 * stored on the previous frame and yaws up to Angle degrees away from the yaw saved in Start. When
 * IsDipEnabled is set, it also pitches up to DipAngle degrees for vertical motion. Speed is the
 * turn rate in degrees per second, and nothing turns the helicopter back once it stops moving.
 */
using UnityEngine;

public class EnemyHeliStrafe : MonoBehaviour {

	public float LastX = 0;
	public float LastY = 0;
	public float Angle = 30;
	public float Speed = 20;
	public Quaternion InitialRotation;
	public bool IsDipEnabled;
	public float DipAngle = 10;
	
	// Use this for initialization
	void Start () {
	
		LastX = transform.position.x;		
		LastY = transform.position.y;		
		InitialRotation = transform.rotation;
	}
	
		// Update is called once per frame
	void Update () {
	
		float CurrentX = transform.position.x;
		float CurrentY = transform.position.y;
		
		if(CurrentX > LastX)
		{
		    // DeltaAngle(current, initial) grows as the yaw decreases, so the negative turn stops
		    // once the yaw is Angle degrees below its initial value.
		    if (Mathf.DeltaAngle(transform.rotation.eulerAngles.y, InitialRotation.eulerAngles.y)  < Angle)
			{
				transform.Rotate(Vector3.up, -1 * Time.deltaTime * Speed);
			}
			else
			{
			}
		}
		else if (CurrentX < LastX)
		{
			if (Mathf.DeltaAngle(transform.rotation.eulerAngles.y, InitialRotation.eulerAngles.y) > -1 * Angle) 
			{ 
				transform.Rotate(Vector3.up, Time.deltaTime * Speed); 
			} 
			else 
			{ } 
		}
		
		if (IsDipEnabled)
		{
			if (CurrentY < LastY)
			{
			    if (Mathf.DeltaAngle(transform.rotation.eulerAngles.x, InitialRotation.eulerAngles.x)  < DipAngle)
				{
					transform.Rotate(Vector3.right, -1 * Time.deltaTime * Speed);
				}
				else
				{
				}
			}
			else if (CurrentY > LastY)
			{
				if (Mathf.DeltaAngle(transform.rotation.eulerAngles.x, InitialRotation.eulerAngles.x) > -1 * DipAngle) 
				{ 
					transform.Rotate(Vector3.right, Time.deltaTime * Speed); 
				} 
				else 
				{ } 
			}
		}
		
		LastX = CurrentX;
		LastY = CurrentY;	
		
	}
}
