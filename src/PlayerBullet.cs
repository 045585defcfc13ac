using UnityEngine;

/// <summary>
/// A cannon's shot in the 2D levels: flies along its local x until it leaves the view. Player
/// bullets hurt boss parts, the others hurt the player; a laser stays where it is.
/// </summary>
public class PlayerBullet : Entity {
	public float DAMAGE = 10f;
	public bool isPlayerBullet = true;
	public bool isLaser;
	public float speed = 20f;

	void Update () {
		if (isLaser) return;
		transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
		if (isOutOfBound()) this.Recycle();
	}
}
