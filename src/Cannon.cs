using UnityEngine;
using System;

/// <summary>
/// Fires while its trigger is on: a bullet (and its child BulletControllers) every fireInterval,
/// and after burstSize shots it reloads for reloadSeconds. A laser cannon shows laserInstace
/// while the trigger is on instead.
/// </summary>
public class Cannon : MonoBehaviour {
	public PlayerBullet bullet;
	public MonoBehaviour laserInstace;
	public float fireInterval = 0.2f;
	public int burstSize = 10;
	public float reloadSeconds = 2f;
	public bool isTriggerOn;

	public static event Action OnReloading;

	private int shots;
	private float nextShot;

	void Start () {
		if (bullet != null) ObjectPool.CreatePool(bullet);
		// Cannons of boss parts follow their own schedule; the others fire on the cannon button.
		FireCannonsOnButtonPress button = FindObjectOfType<FireCannonsOnButtonPress>();
		if (button != null && GetComponent<TankPartCollision>() == null && GetComponent<TimeTriggerController>() == null) {
			button.cannons.Add(this);
		}
	}

	public void triggerOn () {
		isTriggerOn = true;
		if (laserInstace != null) laserInstace.gameObject.SetActive(true);
	}

	public void triggerOff () {
		isTriggerOn = false;
		if (laserInstace != null) laserInstace.gameObject.SetActive(false);
	}

	void Update () {
		if (!isTriggerOn || laserInstace != null || Time.time < nextShot) return;
		nextShot = Time.time + fireInterval;
		if (bullet != null) {
			ObjectPool.Spawn(bullet, transform.position).transform.rotation = transform.rotation;
		}
		foreach (BulletController gun in GetComponentsInChildren<BulletController>()) {
			gun.fire();
		}
		if (++shots >= burstSize) {
			shots = 0;
			nextShot = Time.time + reloadSeconds;
			if (OnReloading != null) OnReloading();
		}
	}
}
