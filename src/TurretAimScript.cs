using UnityEngine;

/// <summary>
/// Sphere-casts forward each frame to find enemy-tagged objects. It moves AimSprite to the target's
/// screen position and shares the hit object through a static getter. A lock lasts until resetTime
/// passes without a hit.
/// </summary>
public class TurretAimScript : MonoBehaviour {

    private float resetTime = 0.2f;
    private float timeSinceLastHit;
    private Camera MainCameraObject;
    private Vector3 screenPos;
    public GameObject AimSprite;
    public bool isTargeted = false;

    /// <summary>
    /// The field is static, so it is shared by all instances, and the last one to run in a frame
    /// decides the value.
    /// </summary>
    private static GameObject targetShip;

    void Start() {
        timeSinceLastHit = 0.0f;
        isTargeted = false;
        MainCameraObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    void LateUpdate() {
        timeSinceLastHit += Time.deltaTime;

        RaycastHit hit;
        Vector3 fwd = gameObject.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(gameObject.transform.position, fwd * 150);
        // Uses a radius of 5 and a range of 150 units.
        if (Physics.SphereCast(gameObject.transform.position, 5f,fwd, out hit, 150f)) {
            if (hit.collider.gameObject.CompareTag("EnemyTank")||hit.collider.gameObject.CompareTag(Constants.TANK3D_TAG_SAM)||hit.collider.gameObject.CompareTag("LandTurret")) {
                // These are screen pixel coordinates, later written as AimSprite's local position.
                screenPos =  MainCameraObject.WorldToScreenPoint(hit.collider.gameObject.transform.position);
                timeSinceLastHit = 0.0f;
                isTargeted = true;
                targetShip = hit.collider.gameObject;
            }
        }

        // A hit resets the timer to 0, so a hit every frame keeps the lock, and 0.2 s without one
        // clears it.
        if (timeSinceLastHit > resetTime){
            timeSinceLastHit = 0.0f;
            isTargeted = false;
        }
        if (isTargeted){
            AimSprite.transform.localPosition = new Vector3(screenPos.x, screenPos.y, 0);
        }
        else{
            // With no lock, the sprite is parked at x -200 and the shared target is cleared.
            AimSprite.transform.localPosition = new Vector3(-200, 0, 0);
            targetShip = null;
        }
    }

    public static GameObject getTargettedShip()
    {
        return targetShip;
    }

}
