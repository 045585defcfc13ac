using UnityEngine;
using System.Collections;

/// <summary>
/// Drives a six-wheeled vehicle and its turrets. The move methods set a left and a right side
/// speed, and followTurret picks among them to turn the body toward the yaw of toFollow. LateUpdate
/// aims every turret at the player-tagged object, or copies toFollow's rotation when there is none.
/// ControlChanged maps a stick vector onto speed, brake and rear-wheel steering values.
/// </summary>
public class ShipController : MonoBehaviour {
	public GameObject Soldier;
    private const float steerTorque = 1;
    /// <summary>
    /// The side that drives forward in a turn gets 1.05 times the torque of the side that reverses.
    /// </summary>
    private const float steerBiasHigh = 1.05f;
    private const float steerBiasLow = 1.0f;
    private const float tireDispTorque = 10;
    private const float speedMax = 70;
    /// <summary>
    /// This adds an extra 10% only to the right side in left turns: with forwardTorque 500,
    /// moveLeft gives left -500 and right 500 * 1.05 * 1.1 = 577.5.
    /// </summary>
    private const float chainBias = 0.1f;

    public float forwardTorque = 500;
    /// <summary>
    /// Start overwrites this with two thirds of forwardTorque, so 500 becomes about 333.3.
    /// </summary>
    private float backwardTorque = 40;
    private float speedLeft;
    private float speedRight;
    private bool backward;
    public float turretTorque = 0.5f;

    public WheelCollider leftFront, leftMiddle, leftBack;
    public WheelCollider rightFront, rightMiddle, rightBack;
    public GameObject toFollow;
    public TurretController[] shipTurrets;
    public GuidedTurretController guidedTurret;

    private NavMeshAgent navAgent;
    private GameObject target;
	private GameObject targetPlayer;



    private float t_speed;
    private float t_brake;
    public float t_speed_max = 10;
    public float t_streerAngle=10;
    void Start() {
        navAgent = gameObject.GetComponent<NavMeshAgent>();

		// A lower centre of mass makes the rigidbody less likely to tip over.
		rigidbody.centerOfMass = new Vector3 (0, -1.8f, 0);
        backwardTorque = (forwardTorque / 3) * 2;

		speedLeft=0;
		speedRight=0;
		backward=false;

		// The turrets are enabled for firing only through this coroutine, so they stay as set in
		// the inspector when Soldier is empty.
		if(Soldier){
			StartCoroutine(GetSoldierReadyafterDelay());
		}
    }

	IEnumerator GetSoldierReadyafterDelay(){
		// Polls once per frame until the scene's NewCameraController reports LevelStarted; a
		// NewCameraController must exist in the scene.
		while(!GameObject.FindObjectOfType<NewCameraController>().LevelStarted){
			yield return null;
		}
		Soldier.GetComponent<Animation>().enabled = true;

		foreach (TurretController turret in shipTurrets) {
			turret.setCanFire (true);
		}
		yield return null;
	}

    

    public void setIdle() {
        speedLeft = 0;
        speedRight = 0;
    }

    /// <summary>
    /// Sets both sides to the larger speed, so a spin of left 500 and right -500 becomes 500 on
    /// both sides.
    /// </summary>
    public void setIdleRotation() {
        if (speedLeft > speedRight) {
            speedRight = speedLeft;
        } else {
            speedLeft = speedRight;
        }
    }

    public void followTurret() {

        // Both yaws are brought into [0, 360) and the body yaw is made relative to the turret, so
        // TurretY is 0 in the checks below.
        float MyBodyY = (transform.rotation.eulerAngles.y + 360f) % 360f;
        float TurretY = (toFollow.transform.rotation.eulerAngles.y + 360f) % 360f;
        MyBodyY -= TurretY;
        TurretY -= TurretY;

        // Wraps the difference into [-180, 180] so the shorter turn is chosen: a body yaw of 350
        // and a turret yaw of 10 give -20.
        if (MyBodyY < -180f) MyBodyY += 360f;
        if (MyBodyY > 180f) MyBodyY -= 360f;
        // Within 5 degrees either way the body drives straight. A positive difference uses
        // moveLeft's speeds and a negative one uses moveRight's speeds.
        if (TurretY + 5f > Mathf.Abs(MyBodyY)) {
            moveForward();
        } else if (MyBodyY > TurretY) {
            speedLeft = -(forwardTorque * steerTorque * steerBiasLow);
            speedRight = forwardTorque * steerTorque * steerBiasHigh * (1 + chainBias);
        } else if (MyBodyY < TurretY) {
            speedLeft = forwardTorque * steerTorque * steerBiasHigh;
            speedRight = -(forwardTorque * steerTorque * steerBiasLow);
        }
    }



    public void moveForward() {
        speedLeft = forwardTorque;
        speedRight = forwardTorque;
    }

    public void moveBackward() {
        speedLeft = -backwardTorque;
        speedRight = -backwardTorque;
    }

    public void moveLeft() {
        // When backward is set, the sign of each side is swapped so the vehicle turns the same way
        // while reversing.
        if (!backward) {
            speedLeft = -(forwardTorque * steerTorque * steerBiasLow);
            speedRight = forwardTorque * steerTorque * steerBiasHigh * (1 + chainBias);
        } else {
            speedLeft = (forwardTorque * steerTorque * steerBiasLow);
            speedRight = -forwardTorque * steerTorque * steerBiasHigh * (1 + chainBias);
        }
    }

    public void moveRight() {
        if (!backward) {
            speedLeft = forwardTorque * steerTorque * steerBiasHigh;
            speedRight = -(forwardTorque * steerTorque * steerBiasLow);
        } else {
            speedLeft = -forwardTorque * steerTorque * steerBiasHigh;
            speedRight = (forwardTorque * steerTorque * steerBiasLow);
        }
    }

    public void turnTurretLeft() {
        // Transform.Rotate works in degrees about the local Y axis, so each call turns the turret
        // by turretTorque degrees.
        toFollow.transform.Rotate(new Vector3(0, -turretTorque, 0));
    }

    public void turnTurretRight() {
        toFollow.transform.Rotate(new Vector3(0, turretTorque, 0));
    }

    public void turnTurretLeft(float factor) {
        // The factor scales the step, so a factor of 2 turns twice as far per call.
        toFollow.transform.Rotate(new Vector3(0, -turretTorque * factor, 0));
    }

    public void turnTurretRight(float factor) {
        toFollow.transform.Rotate(new Vector3(0, turretTorque * factor, 0));
    }


    /// <summary>
    /// Runs after every Update, so this aiming overrides any turret rotation set earlier in the
    /// frame. The player lookup is retried inside the loop while target is null, so it never runs
    /// when shipTurrets is empty.
    /// </summary>
    void LateUpdate() {
        foreach (TurretController turret in shipTurrets) {
            if (target == null) {
                target = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
            }
            if (target == null) {
                turret.transform.rotation = toFollow.transform.rotation;
            } else {
                turret.transform.LookAt(target.transform.position);
            }
        }
    }

    public void fireRocket() {
        StartCoroutine(fireRocketCoroutine());
    }

    /// <summary>
    /// Fires turrets one at a time, 0.2 seconds apart. The sound replays per turret only on a
    /// player-tagged object with sound enabled.
    /// </summary>
    IEnumerator fireRocketCoroutine() {
        foreach (TurretController turret in shipTurrets) {
            if (this.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER) && Methods.isSoundEnabled) {
                this.gameObject.GetComponent<AudioSource>().Play();
            }
            turret.fire();
            yield return new WaitForSeconds(0.2f);
        }
        yield return null;
    }

    public void fireGuidedRocket() {
        if (this.gameObject.CompareTag("PlayerTank") && Methods.isSoundEnabled) {
            this.gameObject.GetComponent<AudioSource>().Play();
        }
        guidedTurret.fire();
    }

    /// <summary>
    /// change.y scales forwardTorque into t_speed. Braking is applied only when the input opposes
    /// the spin of leftMiddle: with rpm 50 and change.y -0.4, t_brake is 0.4 * 500 = 200. At
    /// exactly 0 rpm, t_brake keeps its previous value.
    /// </summary>
    public void ControlChanged(Vector3 change) {
        t_speed = change.y * forwardTorque;
        if (leftMiddle.rpm > 0) {
            if (change.y < 0)
                t_brake = Mathf.Abs(change.y) * forwardTorque;
            else
                t_brake = 0;
        } else if (leftMiddle.rpm < 0) {
            if (change.y > 0)
                t_brake = Mathf.Abs(change.y) * forwardTorque;
            else
                t_brake = 0;
        }

        // Input within 0.3 of centre is a dead zone. Beyond it, the rear wheels steer against the
        // input: x 0.5 with t_streerAngle 10 gives -5 degrees.
        if (change.x > 0.3 || change.x < -0.3) {
            leftBack.steerAngle = change.x * -t_streerAngle;
            rightBack.steerAngle = change.x * -t_streerAngle;

        } else {
            leftBack.steerAngle = 0;
            rightBack.steerAngle = 0;
        }

        // Cuts drive when leftMiddle reaches t_speed_max forward, or half of it in reverse: a max
        // of 10 stops reverse drive at -5 rpm.
        if (leftMiddle.rpm >= t_speed_max) {
            t_speed = 0;
        } else if (leftMiddle.rpm <= -(t_speed_max / 2)) {
            t_speed = 0;
        }
    }

    void FixedUpdate() {
    }
}
