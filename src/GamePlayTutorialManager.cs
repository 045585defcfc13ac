/*
 * Runs the first-play tutorial as a chain of steps. Start waits for the level to begin, then
 * either hides the HUD and starts the chain, or deactivates this object if the cached flag says
 * the tutorial is done. GoThroughTutorial reads the HasBeenThrough flags to pick the next step:
 * moving forward, aiming at the first jeep, the cannon, rockets, the bomb, then the finish prompt.
 * Each step shows its button, the pulsing hand and a typed message, then starts a coroutine that
 * polls the game state, sets its flag and calls GoThroughTutorial again.
 */
using UnityEngine;
using System.Collections;


public class GamePlayTutorialManager : MonoBehaviour
{	
	#region Public Variables

	public GameObject RocketButton;
	public GameObject cannonButton;
	public GameObject BombButton;
	public GameObject forward;
	public GameObject backward;
	public GameObject HealthShieldStatusBar;
	public GameObject PauseButton;
	public GameObject Score;
	
	public NewCameraController _PlayerObject;
	
	public GameObject TutorialBox;
	public TextMesh TutorialStatement;
	public GameObject TutorialCompleteNextButtonEnforcer;
	public UIManager _UIManager;
	public GameObject NextButton;
	public GameObject hand;
		public GameObject tilt;


	public HealthController enemyJeep1;
	public HealthController enemyJeep2;
	public HealthController soldier1;
	public HealthController soldier2;
	public HealthController soldier3;
	#endregion
	#region Private Variables
	
	private float AnimationScale = 1.3f;
	private float AnimationSpeed = 0.5f;
	/// <summary>
	/// Units the player must travel in VerifyJoyStickTest to pass the first step.
	/// </summary>
	private float MovementTestDistance = 120f;
	/// <summary>
	/// While true, Update rewrites the message with RefillText every frame.
	/// </summary>
	private bool EnforceRefillText = false; 
	private float totalRotation = 0f;
	/// <summary>
	/// Number of SetText calls so far; AnimateText compares against it to end an older typing
	/// animation.
	/// </summary>
	private int textsStarted = 0;
	
	private string RefillText = "Rocket Pods heat up\n& take time to \ncool down\nand reused";
	#endregion
	#region Public Properties
	
	public bool HasBeenThroughGamePlayTutorial { get; set; }

	public bool HasBeenThroughJoyStickTutorial { get; set; }

	public bool HasBeenThroughRotationTutorial { get; set; }

	public bool HasBeenThroughBombTutorial { get; set; }

	public bool HasBeenThroughCannonTutorial { get; set; }

	public bool HasBeenThroughMissleTutorial { get; set; }

	public bool IsComingFromTutorial { get; set; }

	public bool HasBeenThroughRefillTutorial { get; set; }

	#endregion
	
	#region Monobehaviour Callbacks
	
	/// <summary>
	/// Waits frame by frame until the camera controller reports LevelStarted, so the flags and HUD
	/// changes below apply only once play has begun.
	/// </summary>
	IEnumerator Start ()
		
	{
		LeanTween.scale(hand, hand.transform.localScale * AnimationScale , AnimationSpeed).setLoopPingPong();

		//wait till level is starrted.
		while(!_PlayerObject.LevelStarted)
			yield return null;
		
		HasBeenThroughGamePlayTutorial = Constant.CachedHasBeenThroughGameplayTutorial;
		HasBeenThroughJoyStickTutorial = false;
		HasBeenThroughRotationTutorial = false;
		HasBeenThroughBombTutorial = false;
		HasBeenThroughCannonTutorial = false;
		HasBeenThroughMissleTutorial = false;
		IsComingFromTutorial = false;
		
		if(!HasBeenThroughGamePlayTutorial)
		{
			HideHUD();
			GoThroughTutorial();
		}	
		else
		{
			// Deactivating the object also runs OnDisable, which unsubscribes the reload and
			// rotation handlers.
			gameObject.SetActive(false);
		}	
		
		
	}
	
	
	/// <summary>
	/// Because it rewrites every frame, RefillText wins over any typing animation still running
	/// during the three seconds set by CheckRefill.
	/// </summary>
	void Update ()
		
	{
		if(EnforceRefillText)
			TutorialStatement.text = RefillText;
	}
	
	#endregion
	
	#region Method
	
	/// <summary>
	/// Called again at the end of each step's coroutine. The checks are separate ifs. For example,
	/// with the joystick and rotation flags set but not the cannon flag, only the EnforceCannon
	/// branch is taken.
	/// </summary>
	public void GoThroughTutorial()
	{
		FindObjectOfType<PlayerEntity>().SetBombCountForTutorial();
		if(!HasBeenThroughJoyStickTutorial)
		{
				// Disabling the camera controller component stops its Update until
				// CheckIfInlineWithEnemies enables it again.
				_PlayerObject.enabled = false;
				HideHUD();
			EnforceJoyStick();
		}

			if(HasBeenThroughJoyStickTutorial && !HasBeenThroughRotationTutorial)
			{
				HideHUD();
				EnforceTrackEnemyTutorial();
			}
			if(HasBeenThroughRotationTutorial && !HasBeenThroughCannonTutorial)
			{
				HideHUD();
				EnforceCannon();
			}
			
			if(HasBeenThroughCannonTutorial && !HasBeenThroughMissleTutorial)
			{
				HideHUD();
				EnforceMissle();
			}

		if(HasBeenThroughMissleTutorial && !HasBeenThroughBombTutorial)
			{
				HideHUD();
				EnforceBombButon();
				
			}		
		// Final step: it sets IsComingFromTutorial and shows the Next button prompt. The pulse
		// uses setUseEstimatedTime, so it runs on estimated real time rather than scaled game
		// time.
		if(HasBeenThroughBombTutorial)
		{
			IsComingFromTutorial = true;

			TutorialCompleteNextButtonEnforcer.SetActive(true);
			LeanTween.scale(NextButton,NextButton.transform.localScale * AnimationScale , AnimationSpeed).setLoopPingPong().setUseEstimatedTime(true);
		}						
	}
	
	/// <summary>
	/// HealthShieldStatusBar and Score are left as they are; each step re-enables only the button
	/// it teaches.
	/// </summary>
	public void HideHUD()
	{
		RocketButton.SetActive(false);
		BombButton.SetActive(false);
		forward.SetActive(false);
		backward.SetActive(false);
		hand.SetActive(false);
		PauseButton.SetActive(false);
		cannonButton.SetActive(false);
		
	}
	
	void EnforceMissle()
	{
		RocketButton.SetActive(true);
		hand.SetActive(true);
		hand.transform.position = RocketButton.transform.position;
		// Offsets the hand 5 units along its own negative z from the button's position.
		hand.transform.Translate(0f,0f , -5f);
		
		SetText(TutorialStatement, "Use your rockets to destroy it." ,40);
		TutorialBox.SetActive(true);
		StartCoroutine(VerifyMissle());
	}
	
	/// <summary>
	/// Runs in three phases. It first waits until the second jeep's health is 0 or below. It then
	/// lets the player turn until soldier2 is within 18 degrees of the camera's forward direction.
	/// Finally it tweens the camera to a fixed pose and locks horizontal turning before the bomb
	/// step.
	/// </summary>
	IEnumerator VerifyMissle()
	{
		while(enemyJeep2.health > 0)
			yield return null;
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "Jeep2Destroyed", "Splash");
		RocketButton.SetActive(false);
		HasBeenThroughMissleTutorial = true;
		hand.SetActive(false);
		SetText(TutorialStatement, "More enemies are coming from your right side. Turn right.",40);
		TutorialBox.SetActive(true);
		_PlayerObject.canRotateHorizontally = true;
		tilt.SetActive(true);
		soldier1.gameObject.SetActive(true);
		soldier2.gameObject.SetActive(true);
		soldier3.gameObject.SetActive(true);
		while(Vector3.Angle(_PlayerObject.transform.forward, soldier2.transform.position - _PlayerObject.transform.position) > 18f)
		{
			print(Vector3.Angle(_PlayerObject.transform.forward, soldier2.transform.position - _PlayerObject.transform.position));
			// Zeroes the roll each frame, so tilting only yaws and pitches the view while the
			// player searches.
			Vector3 angles = _PlayerObject.transform.localRotation.eulerAngles;
			angles.z = 0;
			_PlayerObject.transform.localRotation = Quaternion.Euler(angles);
			yield return null;
		}
		tilt.SetActive(false);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "LookAtSoldiers", "Splash");
		// The coroutine does not wait for this 0.5 second tween before calling GoThroughTutorial.
		LeanTween.rotateLocal(_PlayerObject.gameObject, new Vector3(25, 130, 0), 0.5f);
		_PlayerObject.canRotateHorizontally = false;

		GoThroughTutorial();
	}
	public void EnforceCannon()
	{
		cannonButton.SetActive(true);
		hand.SetActive(true);
		hand.transform.position = cannonButton.transform.position;
		hand.transform.Translate(0f,0f , -5f);
		
		SetText(TutorialStatement, "Use your main cannon to destroy the enemy.",40);
		TutorialBox.SetActive(true);
		StartCoroutine(VerifyCannon());
	}
	
	/// <summary>
	/// Waits for the first jeep's health to reach 0, then lets the player turn until the second
	/// jeep is within 14 degrees of view. Next the player moves forward until within 150 units of
	/// that jeep. Movement then stops, and the camera and guns are set for the rocket step.
	/// </summary>
	IEnumerator VerifyCannon()
	{
		while(enemyJeep1.health > 0)
			yield return null;
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "Jeep1Destroyed", "Splash");
		cannonButton.SetActive(false);
		HasBeenThroughCannonTutorial = true;
		hand.SetActive(false);
		SetText(TutorialStatement, "Turn to your right to see the next enemy.",40);
		
		_PlayerObject.canRotateHorizontally = true;
		tilt.SetActive(true);
		while(Vector3.Angle(_PlayerObject.transform.forward, enemyJeep2.transform.position - _PlayerObject.transform.position) > 14f)
		{
			Vector3 angles = _PlayerObject.transform.localRotation.eulerAngles;
			angles.z = 0;
			_PlayerObject.transform.localRotation = Quaternion.Euler(angles);
			yield return null;
		}
		
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "Tilt", "Splash");

		tilt.SetActive(false);

		LeanTween.rotateLocal(_PlayerObject.gameObject, new Vector3(0, 81, 0), 0.5f);
		_PlayerObject.canRotateHorizontally = false;
		SetText(TutorialStatement, "Now move forward and reach the next spot.",40);
		forward.SetActive(true);
		hand.SetActive(true);
		hand.transform.position = forward.transform.position;
		hand.transform.Translate(0f,0f , -5f);
		while(Vector3.Distance(_PlayerObject.transform.position, enemyJeep2.transform.position) > 150)
		{
			yield return null;
		}
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "Forward2", "Splash");
		forward.SetActive(false);
		backward.SetActive(false);
		_PlayerObject.StopCurrentMovement();
		yield return new WaitForSeconds(0.5f);
		LeanTween.rotateLocal(_PlayerObject.gameObject, new Vector3(33, 86, 0), 0.5f);
		// This second wait matches the 0.5 second rotation tween, so the guns are set after the
		// camera reaches (33, 86, 0).
		yield return new WaitForSeconds(0.5f);

		foreach(Transform gun in _PlayerObject.AmosArray)
		{
			// Each gun is pitched 5 degrees relative to its parent.
			gun.transform.localRotation =  Quaternion.Euler(new Vector3(5,0,0));
		}
		
		GoThroughTutorial();
	}
	
	public void EnforceJoyStick()
	{
		forward.SetActive(true);
		hand.SetActive(true);
		hand.transform.position = forward.transform.position;
		hand.transform.Translate(0f,0f , -1f);
		// This text is replaced as soon as VerifyJoyStickTest types its own message through
		// SetText.
		TutorialStatement.text = "Use the forward button to move towards the enemies.";
		TutorialBox.SetActive(true);
		StartCoroutine(VerifyJoyStickTest());
		
	}
	
	public void EnforceBombButon()
	{
		RocketButton.SetActive(false);
		BombButton.SetActive(true);
		hand.SetActive(true);
		hand.transform.position = BombButton.transform.position;
		hand.transform.Translate(0f,0f , -5f);
		
		StartCoroutine(VerifyBombButton());
		
	}
	
	/// <summary>
	/// Waits until all three soldiers have health 0 or below. It then saves completion through
	/// PlayerPreferenceManager and in the cached Constant flag that Start reads. The last
	/// GoThroughTutorial call reaches the finish branch.
	/// </summary>
	IEnumerator VerifyBombButton()
	{
		SetText(TutorialStatement, "Use the bomb to kill all the enemies",40);
		TutorialBox.SetActive(true);
		while(soldier1.health > 0 || soldier2.health > 0 || soldier3.health > 0)
			yield return null;
		TutorialStatement.text = string.Empty;
		TutorialBox.SetActive(false);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "BombDrop", "Splash","Splash");
		hand.SetActive(false);
		HasBeenThroughBombTutorial = true;
		yield return new WaitForSeconds(2f);
		PlayerPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		Constant.CachedHasBeenThroughGameplayTutorial = true;
		GoThroughTutorial();
	}
	
	/// <summary>
	/// Records the player position once and checks every 0.2 seconds. At 119 units moved the step
	/// keeps waiting; at 120 it passes.
	/// </summary>
	IEnumerator VerifyJoyStickTest()
	{
		TutorialBox.SetActive(true);
		SetText(TutorialStatement, "Use the forward button to move towards the enemy",40);
		Vector3 startPos = _PlayerObject.transform.position;
		while(Vector3.Distance(startPos, _PlayerObject.transform.position) < MovementTestDistance)
		{
			yield return new WaitForSeconds(0.2f);
		}
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "Forward", "Splash");
		HasBeenThroughJoyStickTutorial = true;
		GoThroughTutorial();

	}
	
	void EnforceTrackEnemyTutorial()
	{
		// The soldiers stay hidden until VerifyMissle shows them for the bomb step.
		soldier1.gameObject.SetActive(false);
		soldier2.gameObject.SetActive(false);
		soldier3.gameObject.SetActive(false);
		StartCoroutine(CheckIfInlineWithEnemies());
	}
	
	/// <summary>
	/// Handler for Cannon.OnReloading. After the first run completes, HasBeenThroughRefillTutorial
	/// makes later reload events do nothing.
	/// </summary>
	void EnforceRefillTutorial()
	{
		if(HasBeenThroughRefillTutorial)return;
		StartCoroutine(CheckRefill());
	}
	
	IEnumerator CheckRefill()
	{
		StopCoroutine("CheckIfInlineWithEnemies");
		EnforceRefillText = true;
		yield return new WaitForSeconds(3f);
		EnforceRefillText = false;
		HasBeenThroughRefillTutorial = true;
	}
	
	/// <summary>
	/// Re-enables the camera controller with only horizontal turning and shows the tilt prompt. It
	/// waits until the first jeep lies within 35 degrees of the camera's forward direction. Then it
	/// tweens to a fixed pose, locks turning and gun rotation, and aims the guns.
	/// </summary>
	IEnumerator CheckIfInlineWithEnemies()
	{
		_PlayerObject.StopCurrentMovement();
		SetText(TutorialStatement, "Use the accelarometer to look at the enemy",40);
		forward.SetActive(false);
		_PlayerObject.canRotateVertically = false;
		_PlayerObject.canRotateHorizontally = true;
		_PlayerObject.enabled = true;
		tilt.SetActive(true);

		while(Vector3.Angle(_PlayerObject.transform.forward, enemyJeep1.transform.position - _PlayerObject.transform.position) > 35f)
		{
			yield return null;
		}
		
		tilt.SetActive(false);

		LeanTween.rotateLocal(_PlayerObject.gameObject, new Vector3(26.18f, 45, 0), 0.5f);
		_PlayerObject.canRotateHorizontally = false;
		_PlayerObject.canRotateGuns = false;
		
		foreach(Transform gun in _PlayerObject.AmosArray)
		{
			// Guns first copy the camera's world rotation, then turn −7.5 degrees about their own
			// x axis.
			gun.rotation = _PlayerObject.cameraTransform.rotation;
			gun.Rotate( new Vector3(-7.5f,0,0),Space.Self);
		}
		HasBeenThroughRotationTutorial = true;
		GoThroughTutorial();
	
	}
	
	/// <summary>
	/// Handler for NewCameraController.onRotateCameraY. A negative value is passed on negated, so
	/// −2 calls RotateCameraOnY(2). Every value, of either sign, is added to totalRotation.
	/// </summary>
	void OnCameraRotation(float val)
	{
		if(val < 0f)
		{
			_PlayerObject.RotateCameraOnY(-val);
		}
		totalRotation += val;
	}
	
	#endregion
	#region MonoBehaviour Callbacks

	/// <summary>
	/// Paired with OnDisable, so the handlers are removed whenever this object is deactivated,
	/// including in Start when the tutorial is already done.
	/// </summary>
	void OnEnable()
	{
		Cannon.OnReloading += this.EnforceRefillTutorial;
		NewCameraController.onRotateCameraY += this.OnCameraRotation;
	}

	void OnDisable()
	{
		Cannon.OnReloading -= this.EnforceRefillTutorial;
		NewCameraController.onRotateCameraY -= this.OnCameraRotation;
	}
	
	

	void SetText(TextMesh text, string str, int width)
	{
		// Wraps the string to width 40 via ResolveTextSize and types it at 28 characters per
		// second. A newer SetText ends the typing of the previous one.
		textsStarted++;
		StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width), 28));
	}
	
	/// <summary>
	/// Adds one character every 1/speed seconds. At speed 28 that is about 0.036 s per character,
	/// so a 56-character message takes about 2 seconds. The loop stops early once textsStarted
	/// differs from the captured value, meaning a newer SetText has begun.
	/// </summary>
	IEnumerator AnimateText(TextMesh text, string str, int speed=20)
	{
		int started = textsStarted;
		for(int i = 1;i<=str.Length && started == textsStarted;i++)
		{
			text.text = str.Substring(0, i);
			yield return new WaitForSeconds(1f/speed);
		}
	}	
	
	#endregion
}
