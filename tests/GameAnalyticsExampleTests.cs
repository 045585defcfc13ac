/*
 * Runs the example ball scene through the test engine and checks colours, physics and the
 * analytics events it records. Body builds a physics object with a rigidbody, box collider and
 * renderer, and Make wakes it only after setup has run. The first test lets a ball fall past a
 * target onto the floor, checking state between successive Engine.Run calls. The second moves the
 * ball by hand so that it hits the target repeatedly. Assertions read the static
 * GameAnalytics.Events and Values lists.
 */
using UnityEngine;
using Xunit;

public class GameAnalyticsExampleTests : GameTest
{

	/// <summary>
	/// The components are added inside Make's setup, while the object is still inactive, so they
	/// already exist when the object is woken. The caller's setup runs last and can set fields on
	/// the finished body.
	/// </summary>
	static T Body<T> (string name, Vector3 at, System.Action<T> setup = null) where T : MonoBehaviour
	{
		return Make<T> (name, b => {
			b.transform.position = at;
			b.gameObject.AddComponent<Rigidbody> ();
			b.gameObject.AddComponent<BoxCollider> ();
			b.gameObject.AddComponent<MeshRenderer> ();
			setup?.Invoke (b);
		});
	}

	[Fact]
	public void FallingBallScoresOnTheTargetAndEndsTheGameOnTheFloor ()
	{
		// The ball starts three units above the target, which sits at y = 3.
		GA_ExampleBall ball = Body<GA_ExampleBall> ("Ball", new Vector3 (0f, 6f, 0f), b => b.Speed = 3f);
		GA_ExampleTarget target = Body<GA_ExampleTarget> ("Target", new Vector3 (0f, 3f, 0f));
		GA_ExampleFloor floor = Make<GA_ExampleFloor> ("Floor", f => { f.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (20f, 1f, 1f); f.gameObject.AddComponent<MeshRenderer> (); });
		GA_ExampleWall wall = Make<GA_ExampleWall> ("Wall", w => w.gameObject.AddComponent<MeshRenderer> ());
		GA_ExampleController player = Make<GA_ExampleController> ("Player", p => { p.gameObject.AddComponent<Rigidbody> (); p.Speed = 2f; });
		GA_ExampleMoveWithPlayer follower = Make<GA_ExampleMoveWithPlayer> ("Follower", m => m.Player = player.gameObject);
		// With the axis held at 1 and Speed 2, the player's velocity is expected to be 1 × 2 = 2
		// along x.
		Input.SetAxis ("Horizontal", 1f);
		// Half a second in, the ball has not reached the target yet, so the target still shows its
		// idle yellow.
		Engine.Run (0.5f);
		Assert.Equal (Color.red, floor.renderer.material.color);
		Assert.Equal (Color.gray, wall.renderer.material.color);
		Assert.Equal (Color.yellow, target.renderer.material.color);
		Assert.True (target.rigidbody.angularVelocity.z > 0f);
		Assert.Equal (new Vector3 (2f, 0f, 0f), player.rigidbody.velocity);
		// The follower is expected to track the player with a fixed 0.5 upward offset.
		Assert.Equal (player.transform.position + new Vector3 (0f, 0.5f, 0f), follower.transform.position);
		// By 1.1 s the ball has hit the target once, giving one event and turning the target
		// green.
		Engine.Run (0.6f);
		Assert.Equal (new[] { "Target:Target" }, GameAnalytics.Events);
		Assert.Equal (Color.green, target.renderer.material.color);
		// After two more seconds the ball is on the floor, so GameOver follows and each event
		// carries the value 10.
		Engine.Run (2f);
		Assert.Equal (new[] { "Target:Target", "GameOver" }, GameAnalytics.Events);
		Assert.Equal (new[] { 10f, 10f }, GameAnalytics.Values);
		// Unity's bool conversion of an object is false once it has been destroyed, so this checks
		// that the ball is gone.
		Assert.False (ball);
		Assert.Equal (Color.yellow, target.renderer.material.color);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void TargetScoresNotAgainDuringItsFlashAndTheFloorReportsTheTotal ()
	{
		GA_ExampleBall ball = Body<GA_ExampleBall> ("Ball", new Vector3 (0f, 3f, 0f), b => b.Speed = 0f);
		Body<GA_ExampleTarget> ("Target", new Vector3 (0f, 3f, 0f));
		Make<GA_ExampleFloor> ("Floor", f => { f.gameObject.AddComponent<BoxCollider> (); f.gameObject.AddComponent<MeshRenderer> (); });
		System.Action<float, float> at = (y, t) => { ball.transform.position = new Vector3 (0f, y, 0f); Engine.Run (t); };
		at (3f, 0.1f);
		at (9f, 0.1f);
		at (3f, 0.1f);
		Assert.Single (GameAnalytics.Events);
		at (9f, 0.5f);
		at (3f, 0.1f);
		at (0f, 0.1f);
		Assert.Equal (new[] { "Target:Target", "Target:Target", "GameOver" }, GameAnalytics.Events);
		Assert.Equal (20f, GameAnalytics.Values [2]);
		Assert.False (ball);
	}
}
