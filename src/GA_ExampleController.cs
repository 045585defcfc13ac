using UnityEngine;

public class GA_ExampleController : MonoBehaviour
{
	public float Speed = 1f;
	public float MaxVelocityChange = 10f;
	
	void Update()
	{
		// Get input from the player
		Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
		targetVelocity *= this.Speed;
		
		// Apply a force that attempts to reach this target velocity
		Vector3 velocity = this.rigidbody.velocity;
		Vector3 velocityChange = targetVelocity - velocity;
		// Caps the change per frame. For example, target 5 from -10 gives 15, which is cut to 10
		// by default. Zeroing y and z leaves only horizontal control.
		velocityChange.x = Mathf.Clamp(velocityChange.x, -this.MaxVelocityChange, this.MaxVelocityChange);
		velocityChange.y = 0;
		velocityChange.z = 0;
		
		this.rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
	}
}
