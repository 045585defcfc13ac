using UnityEngine;

public class GA_ExampleBall : MonoBehaviour
{
	public float Speed = 1f;
	
	void Start()
	{
		// Starts mostly downward, with x drift between -0.1 and 0.1, all scaled by Speed.
		this.rigidbody.velocity = new Vector3(Random.value * 0.2f - 0.1f, -1f, 0f) * this.Speed;
	}
	
	/*
	 * Keep the ball moving at the Speed constant. Little bit of y acceleration, infulence of hte direction changes a bit
	 * since it feels like it makes the ball bounce more randomly.
	 */
	void Update ()
	{
		this.rigidbody.AddForce(Vector3.down * 0.0001f);
		this.rigidbody.velocity = this.rigidbody.velocity.normalized * this.Speed;
	}
}
