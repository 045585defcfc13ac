/*
 * Builds a helicopter scene with a camera rig, weapons, two jeeps and three soldiers, then drives
 * the tutorial manager through its stages by feeding input and waiting on state. The constructor
 * gives every public GameObject field of the manager a fresh object through reflection, wires in
 * the enemies, steps once and only then sets LevelStarted. Tests advance with Until, which steps
 * at 30 frames a second until a condition holds. Tilt holds a sideways acceleration while it
 * waits. Progress is read from GAEventLogger.TutorialFlow, which the base constructor clears.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class GameplayTutorialTests : GameTest
{
	NewCameraController cam;
	GamePlayTutorialManager tut;
	FireCannonsOnButtonPress fire;
	PlayerEntity heli;
	HealthController j1, j2, s1, s2, s3;
	/// <summary>
	/// Origins from which Enemy places the jeeps and soldiers.
	/// </summary>
	static Vector3 p1 = new Vector3 (0, 50, 125.7f), p2 = new Vector3 (115.1f, 49.7f, 144.1f);

	/// <summary>
	/// Places the enemy at distance far from the origin, along forward turned by pitch and then
	/// yaw. For example, pitch 0, yaw 0 and far 100 give from + (0, 0, 100). The 10-unit box
	/// collider gives shots and blasts something to hit.
	/// </summary>
	static HealthController Enemy (Vector3 from, float pitch, float yaw, float far, float hp)
	{
		return Make<HealthController> ("Enemy", h => {
			h.transform.position = from + Quaternion.Euler (pitch, yaw, 0) * Vector3.forward * far;
			h.health = hp;
			h.gameObject.AddComponent<BoxCollider> ().size = Vector3.one * 10;
		});
	}

	public GameplayTutorialTests ()
	{
		// The tag makes this camera Camera.main.
		Make<Camera> ("Cam", c => c.tag = "MainCamera");
		heli = Make<PlayerEntity> ("Heli");
		Make<HUDHandler> ("HUD", h => h.bombText = Text ("Bombs"));
		fire = Make<FireCannonsOnButtonPress> ("Fire", f => f.Button = Obj ("Btn").AddComponent<tk2dUIItem> ());
		cam = Make<NewCameraController> ("Rig", c => {
			c.cameraTransform = Obj ("View", c.transform).transform;
			c.followedTransform = Obj ("Follow", c.transform).transform;
			c.helicopter = Obj ("H").AddComponent<NewHelicopterController> ();
			// A disabled component gets no Update calls, so the controller's own per-frame code
			// stays out of these runs.
			c.helicopter.enabled = false;
			c.helicopter.helicopterBody = Obj ("Body").transform;
			Transform gun = Obj ("Gun", c.transform).transform;
			gun.gameObject.AddComponent<Cannon> ().gameObject.AddComponent<BulletController> ();
			// The same gun fills all three slots; the bomb test aims slot 2.
			c.AmosArray = new[] { gun, gun, gun };
			c.rockets = new[] { Obj ("Pod", c.transform).AddComponent<RocketController> () };
			c.rockets [0].damage = 100;
			c.transform.position = new Vector3 (0, 50, 0);
		});
		j1 = Enemy (p1, 28.68f, 45, 100, 100);
		j2 = Enemy (p2, 38, 86, 147, 100);
		s1 = Enemy (p2, 30, 120, 100, 10);
		s2 = Enemy (p2, 30, 130, 100, 10);
		s3 = Enemy (p2, 30, 140, 100, 10);
		tut = Make<GamePlayTutorialManager> ("Tutorial", t => {
			// Setting every public GameObject field means no such field the manager touches is
			// left null.
			foreach (var f in typeof (GamePlayTutorialManager).GetFields ())
				if (f.FieldType == typeof (GameObject))
					f.SetValue (t, Obj (f.Name));
			t._PlayerObject = cam;
			t.TutorialStatement = Text ("Statement");
			t.enemyJeep1 = j1; t.enemyJeep2 = j2; t.soldier1 = s1; t.soldier2 = s2; t.soldier3 = s3;
		});
		// One step runs the scene's start-up code before the level is marked as started.
		Engine.Step ();
		cam.LevelStarted = true;
	}

	/// <summary>
	/// Fails the test after 1000 frames, about 33 simulated seconds at 1/30 s each, so a stage that
	/// never finishes cannot loop forever.
	/// </summary>
	static void Until (Func<bool> done, Action each = null)
	{
		for (int n = 0; !done (); n++) {
			Assert.True (n < 1000);
			if (each != null)
				each ();
			Engine.Step (1 / 30f);
		}
	}

	static void Tilt (Func<bool> done)
	{
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		Until (done);
		Input.acceleration = Vector3.zero;
	}

	/// <summary>
	/// EndsWith matches the last logged step only, so Logged("Forward") is false once "Forward2"
	/// has been appended.
	/// </summary>
	static Func<bool> Logged (string e) { return () => GAEventLogger.TutorialFlow.EndsWith (e); }

	[Fact]
	public void StepsRunInOrderAndCompletionIsStoredAtTheEnd ()
	{
		// The camera is pushed forward every frame until the first stage is logged.
		Until (Logged ("Forward"), () => cam.moveCameraOnZ (0.3f));
		Assert.Equal (PlayerEntity.TUTORIAL_BOMBS, heli.GetBombCount ());
		// The soldiers stay hidden until the second jeep is destroyed, as checked again further
		// down.
		Assert.False (s1.gameObject.activeSelf);
		Tilt (() => tut.HasBeenThroughRotationTutorial);
		Assert.True (tut.cannonButton.activeSelf);
		// The cannon is held down until the first jeep's health reaches zero.
		fire.Down ();
		Until (() => j1.health <= 0);
		fire.Up ();
		Tilt (Logged ("Tilt"));
		Until (Logged ("Forward2"), () => cam.moveCameraOnZ (0.3f));
		Until (() => tut.RocketButton.activeSelf);
		Assert.False (s1.gameObject.activeSelf);
		cam.fireRocket ();
		Until (() => j2.health <= 0);
		Assert.True (s1.gameObject.activeSelf);
		Tilt (Logged ("LookAtSoldiers"));
		Assert.True (tut.BombButton.activeSelf);
		// Completion must be stored between 1.9 s and 2.1 s after the bomb drop, and not before.
		Engine.Run (0.5f);
		heli.DropBomb ();
		Engine.Run (1.9f);
		Assert.False (PlayerPreferenceManager.GetHasBeenThroughGamePlayTutorial () || Constant.CachedHasBeenThroughGameplayTutorial);
		Engine.Run (0.2f);
		Assert.True (PlayerPreferenceManager.GetHasBeenThroughGamePlayTutorial () && Constant.CachedHasBeenThroughGameplayTutorial);
		Assert.True (tut.TutorialCompleteNextButtonEnforcer.activeSelf);
		// The full flow gives the expected order of every stage.
		Assert.Equal ("Splash:Forward:Jeep1Destroyed:Tilt:Forward2:Jeep2Destroyed:LookAtSoldiers:BombDrop", GAEventLogger.TutorialFlow);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void BombSpendsOneAndHurtsOnlyWhatLiesInItsBlast ()
	{
		Engine.Step ();
		// Aims the third gun slot at the first jeep.
		cam.AmosArray [2].LookAt (j1.transform.position);
		// Euler pitch −90 turns forward to straight up, so this enemy sits 15 units above the
		// first jeep, inside the blast.
		HealthController near = Enemy (j1.transform.position, -90, 0, 15, 100);
		for (int i = 0; i < 4; i++)
			heli.DropBomb ();
		// Only the two enemies in the blast lose health, 75 each; the distant jeep and the soldier
		// keep theirs.
		Assert.Equal (new[] { 25f, 25, 100, 10 }, new[] { j1.health, near.health, j2.health, s1.health });
		Assert.Equal ("0", GameObject.Find ("Bombs").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void CannonReloadShowsTheRefillTipOnce ()
	{
		Engine.Run (2f);
		Cannon gun = Object.FindObjectOfType<Cannon> ();
		// A burst of one is set before a single trigger press and release.
		gun.burstSize = 1;
		gun.triggerOn ();
		Engine.Step ();
		gun.triggerOff ();
		Engine.Step ();
		Assert.StartsWith ("Rocket Pods heat up", tut.TutorialStatement.text);
		Engine.Run (3f);
		Assert.True (tut.HasBeenThroughRefillTutorial);
		// The text is cleared so that a second tip would show up; it must stay empty after the
		// next firing.
		tut.TutorialStatement.text = "";
		gun.triggerOn ();
		Engine.Run (2.1f);
		Assert.Equal ("", tut.TutorialStatement.text);
	}

	[Fact]
	public void DoneTutorialTurnsItselfOff ()
	{
		// With the cached flag already set, the tutorial deactivates itself, shows the rocket
		// button at once and leaves the player with six bombs.
		Constant.CachedHasBeenThroughGameplayTutorial = true;
		Engine.Step ();
		Assert.False (tut.gameObject.activeSelf);
		Assert.True (tut.RocketButton.activeSelf);
		Assert.Equal (6, heli.GetBombCount ());
	}
}
