using UnityEngine;

/// <summary>
/// Spins the rotors and trails target, yawing toward target's parent and banking the body with the
/// turn.
/// </summary>
public class NewHelicopterController : MonoBehaviour 
{
	private const float RotorSpeed = 55f;
	
	public Transform helicopterMainRotor;
	
	public Transform helicopterRearRotor;
	
	public Transform helicopterBody;
	
	public Transform target;

	public float height     = 0.0f;
	
	public float distance   = 1.0f;

	public float heightDamping  = 2.0f;
	
	public float rotationDamping  = 3.0f;

	void  LateUpdate()
	{        
        // Rotors spin a fixed amount per frame, so the speed depends on frame rate.
        helicopterMainRotor.Rotate(new Vector3(0, 0, RotorSpeed));    
	    helicopterRearRotor.Rotate(new Vector3(RotorSpeed, 0, 0));
		
		
		if (!target)
			return;
			
		float wantedRotationAngle = target.parent.eulerAngles.y;
		float currentRotationAngle = transform.eulerAngles.y;
			
		// Yaw error is taken before smoothing so the bank follows the remaining turn.
		float delta =  wantedRotationAngle - currentRotationAngle;

		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		transform.rotation = currentRotation;

		// Set the height of the camera
		float targetHeight = target.position.y + height;
		float currentHeight = transform.position.y;
		currentHeight = Mathf.Lerp (currentHeight, targetHeight, heightDamping * Time.deltaTime);
		

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Places the helicopter distance units behind the target along the smoothed heading.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

		// Wraps the error into -180..180: 350 becomes -10 so the bank points the short way.
		if(delta > 180)
		{
			delta -= 360;
		}
		if(delta < -180)
		{
			delta += 360;
		}
		
		// Banks by half the yaw error and keeps the pitch that moveCameraOnZ sets.
		helicopterBody.localRotation = Quaternion.Euler(new Vector3(helicopterBody.localRotation.eulerAngles.x,0,-delta/2));
	}
}
