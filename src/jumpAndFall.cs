using UnityEngine;
using System.Collections;

/// <summary>
/// Throws a wreck up and lets it fall back to the height it started from.
/// </summary>
public class jumpAndFall : MonoBehaviour {
	public float jumpSpeed = 10f;
	public float gravity = 20f;

	public void jump () {
		StartCoroutine(jumpRoutine());
	}

	IEnumerator jumpRoutine () {
		float ground = transform.position.y;
		float speed = jumpSpeed;
		do {
			speed -= gravity * Time.deltaTime;
			transform.position += Vector3.up * (speed * Time.deltaTime);
			yield return null;
		} while (transform.position.y > ground);
		Vector3 p = transform.position;
		p.y = ground;
		transform.position = p;
	}
}
