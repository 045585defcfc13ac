using UnityEngine;

/// <summary>
/// Yaws the plane while it moves sideways, limited to FlipAngle degrees either way from its
/// starting yaw.
/// </summary>
public class EnemyPlaneLeftRightFlip : MonoBehaviour {

	public float LastX = 0;
	public float FlipAngle = 40;
	public float Speed = 20;
	private Quaternion InitialRotation;
	private Vector3 InitialPosition;
	
	// Use this for initialization
	void Start () {
	
		InitialRotation = transform.rotation;
		InitialPosition = transform.position;
		LastX = transform.position.x;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		float CurrentX = transform.position.x;
		
		if(CurrentX < LastX)
		{
			// The signed yaw offset toward the turning side is tested, so each turn stops at its
			// own FlipAngle limit and the turn back is always free.
			if(Mathf.DeltaAngle(InitialRotation.eulerAngles.y, transform.rotation.eulerAngles.y) < FlipAngle)
			{
				transform.Rotate(Vector3.up, Time.deltaTime * Speed);
			}
		}
		else if (CurrentX > LastX)
		{
			if(Mathf.DeltaAngle(transform.rotation.eulerAngles.y, InitialRotation.eulerAngles.y) < FlipAngle)
			{
				transform.Rotate(Vector3.up,Time.deltaTime * -1* Speed);
			}
		}
		else if(CurrentX == LastX)
		{
			if(InitialRotation.eulerAngles.y == transform.rotation.eulerAngles.y)
			{
			}
		}
		// Updated every frame so direction is judged from frame-to-frame movement.
		LastX = CurrentX;
	}
}
