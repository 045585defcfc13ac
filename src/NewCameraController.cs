/*
 * Drives a chase-camera rig that also steers and moves a helicopter. Each LateUpdate reads arrow
 * keys and W/S, then, once LevelStarted is true, the phone's tilt; these feed RotateCameraOnY,
 * RotateCameraOnX and moveCameraOnZ. Each of those blends its input into a stored value, clamps it
 * and turns it into rotations and offsets for the rig, the camera, the followed point and the
 * helicopter body. Start and recalibrate store the tilt that counts as level. The guns in
 * AmosArray follow the camera's angle, and rockets take the third gun's rotation when fired.
 */
using UnityEngine;

public class NewCameraController : MonoBehaviour {

	private const float timeFactor = 0.95f;

	private const float maxRotationY = 0.5f;
	private const float rotateSpeedY = 3f;
	
	private const float maxRotationX = 1f;
	private const float rotateSpeedX = 50f;

	private const float moveSpeedX = 20f;
	
	private const float maxMoveZ = 0.3f;
	private const float moveSpeedZ = 15f;


	public float sensitivity_x = 1f;
	public float sensitivity_y = 1f;
	public bool canRotateGuns = true;	
	private string rocketType = "Rocket";
	public Transform followedTransform;
	public Transform cameraTransform;
	public NewHelicopterController helicopter;
	public Transform[] AmosArray;
	public float yLim = 45;
	public bool canRotateHorizontally = true;
	public bool canRotateVertically = true;
	
	private float calibrationFactorY;
	
	public RocketController[] rockets;
	
	public bool LevelStarted = false;
	/// <summary>
	/// Starts as an empty delegate, so calling it with no subscribers does not throw.
	/// </summary>
	public static System.Action<float> onRotateCameraY = delegate{};
	private static System.Action<float> yo;
		
	private float currentRotY = 0f;
	private float currentMoveValue = 0f;
	private float currentRotationValueX = 0f;
	private float currentRotationValueY = 0f;

	// Use this for initialization
	void Start () {
		// The tilt held at start becomes the neutral pitch; later tilt is measured from it.
		calibrationFactorY = Input.acceleration.y;	
		
		WorkshopUIManager.RocketType selectedRocket = PlayerPreferenceManager.GetSelectedRocket();
		
		if(selectedRocket == WorkshopUIManager.RocketType.NONE)
		{
			// Builds a prefab-style key: with no rocket selected it becomes "Rocket1", and an enum
			// value of 2 gives "Rocket3".
			rocketType += "1";
		}
		else
		{
			rocketType += ((int) selectedRocket + 1).ToString();
		}
	}
	
	public void recalibrate()
	{
		Debug.Log ("recalibrate");
		calibrationFactorY = Input.acceleration.y;	
		// With the baseline just reset, this difference is zero, so the pitch drive restarts from
		// level.
		currentRotY = (Input.acceleration.y - calibrationFactorY) * sensitivity_y;
	}
	
	public void fireRocket()
	{	
		for (int i = 0; i < rockets.Length; i++) {
			// Every rocket uses the rotation of the third gun transform, so AmosArray needs at
			// least three entries.
			rockets[i].fire(rocketType, AmosArray[2].rotation);
		}	
	}
	
	public void fireBullet()
	{
		// Includes any BulletController on this GameObject as well as on its children.
		foreach (BulletController bullet in gameObject.GetComponentsInChildren<BulletController>()) {
			bullet.fire();
		}
	}
	
	void LateUpdate()
	{
		if(Input.GetKey(KeyCode.UpArrow))
		{
			RotateCameraOnX(-1);
		}
		else if(Input.GetKey(KeyCode.DownArrow))
		{
			RotateCameraOnX(1);
		}
		else
		{
			RotateCameraOnX(0);
		}
		
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			RotateCameraOnY(-0.5f);
		}
		else if(Input.GetKey(KeyCode.RightArrow))
		{
			RotateCameraOnY(0.5f);
		}
		else
		{
			RotateCameraOnY(0);
		}
		
		if(Input.GetKey(KeyCode.W))
		{
			moveCameraOnZ(maxMoveZ);
		}
		else if(Input.GetKey(KeyCode.S))
		{
			moveCameraOnZ(-maxMoveZ);
		}
		else
		{
			moveCameraOnZ(0);
		}

		
		if(Input.GetKeyDown(KeyCode.F))
		{
			fireRocket();
		}
		
		
		if(LevelStarted)
		{
			// Eases the pitch toward the tilt offset at a rate of Time.deltaTime per frame, so it
			// responds slowly and without jitter.
			currentRotY = Mathf.Lerp(currentRotY, (Input.acceleration.y - calibrationFactorY) * sensitivity_y, Time.deltaTime);
		
			// This is a second Y rotation in the same frame, added on top of the arrow-key call
			// above.
			RotateCameraOnY(Input.acceleration.x * sensitivity_x);
			RotateCameraOnX(currentRotY);
			
			Vector3 cameraCurrentAngle = cameraTransform.localRotation.eulerAngles;
			
				if(canRotateGuns)
				{
	            	foreach(Transform t in AmosArray)
					{
						// Each gun copies the camera's local angles, aimed 12.5 degrees less in
						// pitch.
						t.localRotation = Quaternion.Euler(new Vector3(cameraCurrentAngle.x - 12.5f, cameraCurrentAngle.y, cameraCurrentAngle.z));
						
					}
				}
		}
	}
	
	/// <summary>
	/// Rotates the camera on Y axis. The given val should be in range from None=0f to Max=0.50f (not used) OR None=0f to Max=0.25f (used)
	/// </summary>
	/// <param name="val">Value.</param>
	public void RotateCameraOnY(float val)
	{
        if(!canRotateHorizontally)
			return;
		
		// The weights give about 5% new input per call: holding Right (0.5) from rest gives 0.025
		// on the first frame, which then climbs toward 0.5.
		currentRotationValueY = Mathf.Lerp(val, currentRotationValueY, timeFactor); // returns (((1-t)*currentRotationValueY ) + val*t) for t between 0 and 1
       
		if(Mathf.Abs(currentRotationValueY) > maxRotationY)
		{
			// Keeps the sign and caps the size at maxRotationY, so -0.7 becomes -0.5.
			currentRotationValueY = maxRotationY * currentRotationValueY/Mathf.Abs(currentRotationValueY);
		}
		
        // At the cap of 0.5 this turns the rig by 1.95 degrees on every call.
        float rotY = (rotateSpeedY + 0.9f) * currentRotationValueY;
        
		transform.Rotate(new Vector3(0, rotY, 0));
		onRotateCameraY(val);
    }
	
	private void RotateCameraOnX(float val)
	{
		if(!canRotateVertically)
			return;
		
		// Keeps 80% of the old value, so pitch reacts faster than yaw.
		currentRotationValueX = Mathf.Lerp(val, currentRotationValueX, 0.8f); // returns (((1-t)*currentRotationValueX ) + val*t) for t between 0 and 1
        
		if(Mathf.Abs(currentRotationValueX) > maxRotationX)
		{
			currentRotationValueX = maxRotationX * currentRotationValueX/Mathf.Abs(currentRotationValueX);
		}
		
        float pitch = rotateSpeedX * currentRotationValueX * 1.2f;
		// At full down input (1) the camera pitches 70 degrees. At rest it holds 10, and at -1 it
		// reaches -50.
		float cameraPitch = pitch + 10;
		float offsetY = -20f * currentRotationValueX * 0.8f;
		float followY = offsetY - 8f;
		float offsetZ = -20f * currentRotationValueX * 0.30f;
		// At 1 the followed point moves to (0, -24, 10), and at 0 it sits at (0, -8, 16).
		float followZ = offsetZ + 16f;
		
		float currentY = 2f * currentRotationValueX;
		
		cameraTransform.localRotation = Quaternion.Euler(new Vector3(cameraPitch, 0, 0));
        followedTransform.localPosition = new Vector3(0, followY, followZ) ;
		 
		float currentPosYY = -currentRotationValueX * 15.6f - 5.9f;
		float currentPosZZ = -currentRotationValueX * 5f + 16f;
		
		float rotX = rotateSpeedX * currentRotationValueX * 0.2f;
		
        // Replaces the rig's X and Z angles while keeping its current yaw, so yaw from
        // RotateCameraOnY survives.
        transform.localRotation = Quaternion.Euler(new Vector3(rotX, transform.localRotation.eulerAngles.y, 0));
    }
	
	public void moveCameraOnZ(float val)
	{
		// Keeps 99.8% of the old value, so forward speed builds very slowly.
		currentMoveValue = Mathf.Lerp(val, currentMoveValue, 0.998f); // returns (((1-t)*currentMoveValue ) + val*t) for t between 0 and 1
        
		if(Mathf.Abs(currentMoveValue) > maxMoveZ)
		{
			currentMoveValue = maxMoveZ * currentMoveValue/Mathf.Abs(currentMoveValue);
		}
		
        float newTransValue = moveSpeedZ * currentMoveValue;
		float tiltValue = currentMoveValue;
		if(tiltValue < 0)
		{
			// Halves backward input, so the body tilts less when reversing.
			tiltValue = currentMoveValue/2;
		}
        // With a value of 0.01 this gives a tilt of 4.5, a step of 0.15 and a body Z offset of
        // 0.75.
        float rotX = moveSpeedZ * tiltValue * 30;
		
		if(newTransValue > 1f) newTransValue = 1f;
		else if(newTransValue < -1f) newTransValue = -1f;
		
		// The tilt stays between -12 and moveSpeedX (20) degrees.
		if(rotX > moveSpeedX) 
			rotX = moveSpeedX;
		else if(rotX < -12)
			rotX = -12;
        
		transform.Translate(new Vector3(0, 0, newTransValue));
		helicopter.helicopterBody.localRotation = Quaternion.Euler(new Vector3(rotX,0,0));
		helicopter.helicopterBody.localPosition = new Vector3(0, 0, rotX/6f);
		
        Vector3 temp = transform.localPosition;

        // If the local height is below yLim, the local position with y raised to yLim is written
        // as the world position.
        if (temp.y < yLim)
        {
            temp.y = yLim;
            transform.position = temp;
        }
	}
	
	public void StopCurrentMovement()
	{
		// Over half a second this tweens the stored move value to zero, and later moveCameraOnZ
		// calls keep blending from whatever value it has reached.
		LeanTween.value(gameObject,delegate(float val){currentMoveValue=val;},currentMoveValue,0f,0.5f).setEase(LeanTweenType.easeOutCubic);
	}
}
