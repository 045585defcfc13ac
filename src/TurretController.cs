using UnityEngine;

/// <summary>
/// Fires a bullet controller and up to three rocket controllers together while canfire is true.
/// Start gives every assigned controller the same damage.
/// </summary>
public class TurretController : MonoBehaviour {

    public RocketController rocketController_01;
    public RocketController rocketController_02;
    public RocketController rocketController_03;
    public BulletController bulletController;

    public float turretDamage = 10;
    public bool canfire = true;
    public void setCanFire(bool val){
		canfire = val;
	}
	void Start () {
        if (bulletController != null) {
            // The damage is copied once in Start, so changing turretDamage afterwards does not
            // reach the controllers.
            bulletController.damage = turretDamage;
        }

        if (rocketController_01 != null) {
            rocketController_01.damage = turretDamage;
        }

        if (rocketController_02 != null) {
            rocketController_02.damage = turretDamage;
        }

        if (rocketController_03 != null) {
            rocketController_03.damage = turretDamage;
        }
	}

	
    public void fire() {
        // ShipController turns canfire on only after the level has started.
        if (canfire) {
            if (bulletController != null) {
                bulletController.fire();
            }

            if (rocketController_01 != null) {
                rocketController_01.fire();
            }

            if (rocketController_02 != null) {
                rocketController_02.fire();
            }

            if (rocketController_03 != null) {
                rocketController_03.fire();
            }
        }
    }

    /// <summary>
    /// Rotates about local Y by the given degrees, and a negative value turns the other way.
    /// </summary>
    public void turnTurret(float turretTorque) {
        gameObject.transform.Rotate(new Vector3(0, turretTorque, 0));
    }

}
