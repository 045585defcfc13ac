using UnityEngine;

public class GA_ExampleFloor : MonoBehaviour
{
    void Start()
	{
		this.renderer.material.color = Color.red;
	}
	
	/*
	 * If collide with the ball, end the game, reset the score!, and kill the ball "player".
	 */
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name.Equals("Ball"))
		{
			// Reports at the impact point before Destroy, while the ball still exists.
			GA_ExampleHighScore.GameOver(collision.transform.position);
			Destroy(collision.gameObject);
		}
	}
}
