using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a homing enemy. At start it faces the "Player"-tagged object. Each frame it then moves
/// along its local x axis, turns toward the target by at most tolerance degrees per second, and
/// recycles itself once out of bounds.
/// </summary>
public class SuciderMovementScript : Entity {
    public float speed = 10f;
    private float X_SPEED = 15f;
    private float Y_SPEED = 10f;
    private GameObject TargetPlane;
    private float lastAngle;
    public float tolerance = 360f;
    private bool initailOutOfBounds = true;
	private float SPEED_MULTIPLIER = 80f;
	// Use this for initialization
	void Start () {
        TargetPlane = GameObject.FindGameObjectWithTag("Player");
        startFollowShot(speed);
	}

	// Update is called once per frame
	void Update () {
	
	}
    public void startFollowShot(float speed) {
        // The argument replaces both axis speeds, though only X_SPEED is used for movement.
        X_SPEED = speed;
        Y_SPEED = speed;
        calculateProjectile();
        StartCoroutine(followShot());
    }
    IEnumerator followShot() {
        while (true) {
            if (isOutOfBound()) {
                // Lets the enemy spawn off-screen: recycling starts only after it has once been
                // inside bounds.
                if (!initailOutOfBounds) {
                    this.Recycle();
                }
            } else {
                initailOutOfBounds = false;
            }
            yield return new WaitForEndOfFrame();
            if (gameObject.GetComponent<EnemyScript>().incSpeed) {
                // The growth compounds at 1% per frame, so speed roughly doubles after 70 frames
                // (1.01^70 is about 2.007).
                X_SPEED *= 1.01f;
                Y_SPEED *= 1.01f;
            }
            // The step is X_SPEED * deltaTime * 80, so a speed of 10 at 60 fps moves about 13.3
            // units per frame.
            gameObject.transform.Translate(new Vector3(X_SPEED * Time.deltaTime*SPEED_MULTIPLIER, 0, 0));
            float pAngle = Constant.getAngle(TargetPlane.transform.position, transform.position);
            // MoveTowardsAngle takes the shorter arc and is capped at tolerance * deltaTime, so
            // the default of 360 allows 6 degrees per frame at 60 fps.
            float angle =Mathf.MoveTowardsAngle( lastAngle, Mathf.Rad2Deg * pAngle, tolerance * Time.deltaTime);
            transform.localRotation = Quaternion.Euler(0, 0, angle);
            lastAngle = angle;
            yield return Constant._sync(this);
        }
    }
    void calculateProjectile() {
        // The target angle is in radians and is converted here so the enemy faces the target
        // straight away.
        float angle = Constant.getAngle(TargetPlane.transform.position, transform.position);
        float angleInDegree = Mathf.Rad2Deg * angle;
        transform.localRotation = Quaternion.Euler(0, 0, angleInDegree);
        lastAngle = angleInDegree;
    }
}
