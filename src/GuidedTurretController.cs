using UnityEngine;

/// <summary>
/// Launches a rocket that homes in on TurretAimScript's target, or flies forward without one.
/// </summary>
public class GuidedTurretController : RocketController {

	public override void fire () {
		GameObject target = TurretAimScript.getTargettedShip();
		if (target == null) {
			base.fire();
		} else {
			launch(rocket, Quaternion.LookRotation(target.transform.position - transform.position, Vector3.up), target.transform);
		}
	}
}
