using UnityEngine;
using System.Collections;

public class GA_ExampleTarget : MonoBehaviour
{
	bool _hit = false;
	public float SpinSpeed = .5f;
	
	void Start()
	{
		this.renderer.material.color = Color.yellow;
	}
	
	/*
	 * While not "HIT" spin the target some more!
	 */
	void Update()
	{
		if(this._hit == false)
		{
			this.rigidbody.AddTorque(Vector3.forward * this.SpinSpeed);
		}
	}
	
	/*
	 * If the Ball collides with the target, add to the highscore "pretty" good for the design pattern ya... ^_^.. cant be sure about the singleton...
	 */
	void OnCollisionEnter(Collision collision)
	{
		// While _hit is set during the half-second flash, repeat contacts score nothing and Update
		// stops adding spin torque. FlashColor sets _hit before waiting and clears it afterwards.
		if(collision.gameObject.name.Equals("Ball") && this._hit == false)
		{
			GA_ExampleHighScore.AddScore(10, this.gameObject.name, collision.transform.position);
			
			// Flash its color green... just to show that the example in-game event occured!
			StartCoroutine(FlashColor(.5f));
		}
	}
	
	/*
	 * Turn the target green during its period of being "Hit"
	 */
	IEnumerator FlashColor(float duration)
	{
		this._hit = true;
		this.renderer.material.color = Color.green;
		yield return new WaitForSeconds(duration);
		
		this._hit = false;
		this.renderer.material.color = Color.yellow;
	}
}
