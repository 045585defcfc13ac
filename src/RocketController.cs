using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Launches projectiles that fly forward (or home in on a target) and hit the first living
/// HealthController outside the launcher's own hierarchy with damage; they vanish after range.
/// </summary>
public class RocketController : MonoBehaviour {
	public GameObject rocket;
	public GameObject[] rocketTypes = new GameObject[0]; // picked by name in fire(rocketType, rotation)
	public float damage = 10f;
	public float speed = 80f;
	public float range = 300f;
	public float hitRadius = 2f;

	class Shot {
		public Transform body, target;
		public float travelled;
	}

	private List<Shot> shots = new List<Shot>();

	public virtual void fire () {
		launch(rocket, transform.rotation, null);
	}

	public void fire (string rocketType, Quaternion rotation) {
		GameObject prefab = rocket;
		foreach (GameObject type in rocketTypes) {
			if (type != null && type.name == rocketType) prefab = type;
		}
		launch(prefab, rotation, null);
	}

	protected void launch (GameObject prefab, Quaternion rotation, Transform target) {
		GameObject body = prefab != null ? (GameObject)Instantiate(prefab, transform.position, rotation) : new GameObject("Shot");
		body.transform.position = transform.position;
		body.transform.rotation = rotation;
		Shot shot = new Shot();
		shot.body = body.transform;
		shot.target = target;
		shots.Add(shot);
	}

	void Update () {
		for (int i = shots.Count - 1; i >= 0; i--) {
			if (!fly(shots[i])) {
				if (shots[i].body != null) Destroy(shots[i].body.gameObject);
				shots.RemoveAt(i);
			}
		}
	}

	void OnDisable () {
		foreach (Shot shot in shots) {
			if (shot.body != null) Destroy(shot.body.gameObject);
		}
		shots.Clear();
	}

	// Moves the shot in steps of hitRadius; false once it has hit or flown its range.
	bool fly (Shot shot) {
		if (shot.body == null) return false;
		if (shot.target != null && shot.target.gameObject.activeSelf) shot.body.LookAt(shot.target.position);
		float step = speed * Time.deltaTime;
		for (float done = 0; done < step; done += hitRadius) {
			shot.body.position += shot.body.forward * Mathf.Min(hitRadius, step - done);
			foreach (Collider c in Physics.OverlapSphere(shot.body.position, hitRadius)) {
				HealthController hc = null;
				for (Transform t = c.transform; t != null && hc == null; t = t.parent) hc = t.GetComponent<HealthController>();
				if (hc != null && hc.health > 0 && hc.transform.root != transform.root) {
					PlayerCollisionScript player = hc.GetComponent<PlayerCollisionScript>();
					if (player != null) player.damagePlayer(damage);
					else hc.getHitWithDamage(damage);
					return false;
				}
			}
		}
		shot.travelled += step;
		return shot.travelled < range;
	}
}
