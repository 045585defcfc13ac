/*
 * Tests helicopter flight, camera turning and weapons through simulated keys, tilt and buttons.
 * The constructor builds the camera holder with three rocket guns, whose transforms form
 * AmosArray, and a helicopter whose target is the holder's Follow child; yLim is set to 0. Count
 * tallies scene objects by name.
 */
using System;
using UnityEngine;
using Xunit;

public class FlightControlsTests : GameTest
{
	NewCameraController cam;
	NewHelicopterController heli;

	public FlightControlsTests ()
	{
		GameObject[] types = { Obj ("Rocket1"), Obj ("Rocket2"), Obj ("Rocket3") };
		cam = Make<NewCameraController> ("CameraHolder", c => {
			c.followedTransform = Obj ("Follow", c.transform).transform;
			c.cameraTransform = Obj ("Camera", c.transform).transform;
			c.rockets = new RocketController[3];
			c.AmosArray = new Transform[3];
			for (int i = 0; i < 3; i++)
				c.AmosArray [i] = (c.rockets [i] = Make<RocketController> ("Gun", r => r.rocketTypes = types, c.transform)).transform;
			c.yLim = 0;
		});
		cam.helicopter = heli = Make<NewHelicopterController> ("Heli", h => {
			h.helicopterMainRotor = Obj ("Main", h.transform).transform;
			h.helicopterRearRotor = Obj ("Rear", h.transform).transform;
			h.helicopterBody = Obj ("Body", h.transform).transform;
			h.target = cam.followedTransform;
		});
	}

	static int Count (string name) { return Array.FindAll (UnityEngine.Object.FindObjectsOfType<Transform> (), t => t.name == name).Length; }

	[Fact]
	public void FlyTurnAndFireCannons ()
	{
		Input.SetKey (KeyCode.RightArrow, true);
		Input.SetKey (KeyCode.W, true);
		Engine.Run (2);
		Input.SetKey (KeyCode.W, false);
		float yaw = cam.transform.eulerAngles.y;
		// Holding right and W for 2 s turns and moves the camera, and the heli turns less than the
		// camera, so it lags behind the view.
		Assert.True (yaw > 30 && cam.transform.position.z > 5 && heli.transform.eulerAngles.y > 10 && heli.transform.eulerAngles.y < yaw);
		// A body roll above 180 is a lean to the negative side.
		Assert.True (heli.helicopterBody.localEulerAngles.z > 180 && heli.helicopterMainRotor.localEulerAngles.z > 0);
		cam.StopCurrentMovement ();
		// After stopping and waiting 0.6 s, a further step must not move the camera.
		Engine.Run (0.6f);
		Vector3 at = cam.transform.position;
		Engine.Step ();
		Assert.Equal (at, cam.transform.position);

		var button = Make<FireCannonsOnButtonPress> ("Fire", f => f.Button = Obj ("Btn").AddComponent<tk2dUIItem> ());
		Cannon cannon = Make<Cannon> ("Cannon", c => Make<BulletController> ("Barrel", null, c.transform)), hidden = Make<Cannon> ("Off");
		Engine.Step ();
		// The second cannon is deactivated after its first step, so the button press must reach
		// only the active one.
		hidden.gameObject.SetActive (false);
		button.Down ();
		Assert.True (cannon.isTriggerOn && !hidden.isTriggerOn && button.Button.transform.localScale.x > 1.1f);
		Engine.Run (0.5f);
		// Half a second of holding fires three shots.
		Assert.Equal (3, Count ("Shot"));
		button.Up ();
		Assert.False (cannon.isTriggerOn);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void KeysAndTiltStayInLimitsAndGunsFollowView ()
	{
		Engine.Step ();
		Input.SetKey (KeyCode.RightArrow, true);
		Input.SetKey (KeyCode.DownArrow, true);
		Input.SetKey (KeyCode.W, true);
		for (int f = 0; f < 240; f++) {
			if (f == 120) {
				cam.LevelStarted = true;
				Input.acceleration = new Vector3 (3, 5, 0);
			}
			Vector3 was = cam.transform.position, turn = cam.transform.eulerAngles;
			Engine.Step ();
			Vector3 to = cam.transform.eulerAngles;
			// Per frame, yaw may grow by up to 2 degrees, or 4 once tilt counts after frame 120.
			// Movement stays within 1 unit, height stays at or above yLim 0, and pitch stays
			// within 0 to 10, since eulerAngles would read a negative pitch as above 350.
			Assert.InRange (Mathf.DeltaAngle (turn.y, to.y), 0f, f < 120 ? 2f : 4f);
			Assert.True (Vector3.Distance (was, cam.transform.position) <= 1.001f && to.x <= 10.01f && cam.transform.position.y >= 0);
			Assert.True (cam.cameraTransform.localEulerAngles.x <= 70.01f && heli.helicopterBody.localEulerAngles.x <= 20.01f);
		}
		Assert.Equal (70, cam.cameraTransform.localEulerAngles.x, 1);
		Input.SetKey (KeyCode.DownArrow, false);
		Input.acceleration = new Vector3 (-0.3f, -4, 0);
		Engine.Run (2);
		Vector3 view = cam.cameraTransform.localEulerAngles;
		// Tilting the other way brings the camera pitch to 310, that is −50.
		Assert.Equal (310, view.x, 1);
		foreach (Transform gun in cam.AmosArray)
			Assert.True (Quaternion.Angle (Quaternion.Euler (view.x - 12.5f, view.y, view.z), gun.localRotation) < 0.01f);
	}

	[Fact]
	public void HeliShootFiresAlongWorldForwardWhileFire1IsHeld ()
	{
		Transform shell = Obj ("Shell").transform;
		shell.gameObject.AddComponent<Rigidbody> ();
		HeliShoot gun = Make<HeliShoot> ("Shooter", h => h.Bullet = shell);
		gun.transform.position = new Vector3 (5, 0, 0);
		gun.transform.rotation = Quaternion.Euler (0, 90, 0);
		Input.SetButton ("Fire1", true);
		Engine.Run (0.5f);
		Input.SetButton ("Fire1", false);
		Rigidbody[] shells = Array.FindAll (UnityEngine.Object.FindObjectsOfType<Rigidbody> (), r => r.transform != shell);
		Array.Sort (shells, (a, b) => a.transform.position.z.CompareTo (b.transform.position.z));
		// 0.5 s of holding allows at most one shot per FireDelay plus the first, and the shells
		// are sorted by z to check their spacing.
		Assert.InRange (shells.Length, 3, (int)(0.5f / gun.FireDelay) + 1);
		for (int i = 0; i < shells.Length; i++) {
			// Though the gun faces +x, each shell flies along world forward at BulletSpeed and
			// keeps x at 5.
			Assert.Equal (Vector3.forward * gun.BulletSpeed, shells [i].velocity);
			Assert.Equal (5, shells [i].transform.position.x, 3);
			if (i > 0)
				Assert.True (shells [i].transform.position.z - shells [i - 1].transform.position.z >= gun.FireDelay * gun.BulletSpeed - 0.01f);
		}
		Engine.Run (0.5f);
		// After release no more shells appear: the count is the fired shells plus the Shell
		// template.
		Assert.Equal (shells.Length + 1, UnityEngine.Object.FindObjectsOfType<Rigidbody> ().Length);
	}
}
