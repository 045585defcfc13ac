/*
 * While Fire1 is held, fires a Bullet once FireDelay seconds have passed since the last shot, at
 * most once per frame. Each bullet moves along world forward at BulletSpeed.
 */
using UnityEngine;

public class HeliShoot : MonoBehaviour {

	public Transform Bullet;
	public float FireTimer = 0;
	public float BulletSpeed = 1000f;
	public float FireDelay = 0.0741f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		FireTimer += Time.deltaTime;
		if(Input.GetButton ("Fire1") && FireTimer > FireDelay)
		{
			Transform newBullet = Instantiate(Bullet, transform.position, Quaternion.identity) as Transform;
			newBullet.rigidbody.velocity = Vector3.forward * BulletSpeed;
			FireTimer =0;
		}		
	}
}
