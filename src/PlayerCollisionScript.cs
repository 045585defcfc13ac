using UnityEngine;

/// <summary>
/// Passes damage to the player's HealthController unless the shield is up.
/// </summary>
public class PlayerCollisionScript : MonoBehaviour {
	public float shieldSeconds = 10f;

	private float shieldEnd;

	public void ActivateShield () {
		shieldEnd = Time.time + shieldSeconds;
	}

	public void damagePlayer (float damage) {
		if (Time.time < shieldEnd) return;
		GetComponent<HealthController>().getHitWithDamage(damage);
	}

	// A boss cannon's shot hurts the player; a laser stays.
	void OnTriggerEnter (Collider colObject) {
		PlayerBullet bullet = colObject.GetComponent<PlayerBullet>();
		if (bullet == null || bullet.isPlayerBullet) return;
		damagePlayer(bullet.DAMAGE);
		if (!bullet.isLaser) bullet.Recycle();
	}
}
