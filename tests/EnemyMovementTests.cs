/*
 * Checks enemy movement scripts by stepping the engine and reading positions and angles. Points
 * builds a parent of marker children at the given positions, used as waypoint and spawn lists.
 * Prefab builds an inactive object from component types to hand to spawners. Most tests set up
 * objects, then loop Engine.Step or call Engine.Run and compare the results.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyMovementTests : GameTest
{
	static GameObject Points (params Vector3[] at)
	{
		GameObject root = Obj ("Points");
		foreach (Vector3 p in at)
			Obj ("Point", root.transform).transform.position = p;
		return root;
	}

	static GameObject Prefab (params Type[] parts)
	{
		GameObject go = Obj ("Prefab");
		go.SetActive (false);
		Array.ForEach (parts, t => go.AddComponent (t));
		return go;
	}

	[Fact]
	public void EnemiesFlyTurnTeleportAndSpawn ()
	{
		// A fixed seed makes the carrier's random choice of side repeatable.
		UnityEngine.Random.seed = 2;
		GameObject sides = Points (Vector3.zero, Vector3.zero);
		var carrier = Make<SpaceCarrierScript> ("Carrier", c => {
			c.source = sides;
			c.gameObject.AddComponent<RandomMovement> ();
			Make<CarrierSpawnerScript> ("Runway1", r => r.enemy = Prefab (typeof (EnemyScript)).GetComponent<EnemyScript> (), c.transform);
		});
		GameObject spots = Points (new Vector3 (1, 2, 0), new Vector3 (3, 4, 0), new Vector3 (5, 6, 0), new Vector3 (7, 8, 0));
		var ghost = Make<TeleportScript> ("Ghost", t => t.source = spots);
		var heli = Make<EnemyHeliStrafe> ("Heli", h => h.IsDipEnabled = true);
		var glider = Make<EnemyGliderMove> ("Glider", g => g.Speed = 10);
		var sky = Make<ParallaxHandler> ("Sky", p => p.gameObject.AddComponent<MeshRenderer> ());
		var bossSky = Make<ParallaxHandler> ("BossSky", p => { p.gameObject.AddComponent<MeshRenderer> (); p.StopBGAtOrigonalOffset = true; });
		var ground = Make<TestParallaxMovement> ("Ground");
		Engine.Step ();
		// Moving right and down should turn the heli by 30 degrees of yaw and 10 of pitch, read as
		// 330 and 350.
		for (int f = 0; f < 120; f++, Engine.Step ())
			heli.transform.position += new Vector3 (0.1f, -0.1f, 0);
		Assert.True (Mathf.Abs (heli.transform.eulerAngles.y - 330) < 1 && Mathf.Abs (heli.transform.eulerAngles.x - 350) < 1);
		Assert.Equal (-10 * Time.time, glider.transform.position.x, 2);
		Assert.Equal (100 * Time.time, ground.transform.position.z, 2);
		Assert.Equal (0.9f, sky.textureOffset.y, 2);
		// With seed 2 the carrier heads for the second of its two side points.
		Assert.Equal (sides.transform.GetChild (1).gameObject, carrier.GetComponent<RandomMovement> ().source);
		Assert.Equal (180, UnityEngine.Object.FindObjectOfType<EnemyScript> ().transform.eulerAngles.y, 1);
		// Every spot has y = x + 1, so this holds at whichever spot the ghost teleported to.
		Assert.True (ghost.i > 0 && ghost.transform.position.x == ghost.transform.position.y - 1);
		sky.stopParallax ();
		bossSky.stopParallax ();
		// After 5.1 s the plain background has stopped. The one with StopBGAtOrigonalOffset keeps
		// going until, 13 s later, its offset is back near 0.
		Engine.Run (5.1f);
		Assert.Equal (0, sky.SPEED);
		Assert.True (bossSky.SPEED > 0);
		Engine.Run (13f);
		Assert.True (bossSky.SPEED == 0 && bossSky.textureOffset.y >= 0 && bossSky.textureOffset.y < 0.02f);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PlaneTurnsBothWaysUpToFlipAngle ()
	{
		var jet = Make<EnemyPlaneLeftRightFlip> ("Jet");
		string seen = "";
		foreach (int dx in new[] { -1, 1, -1 }) {
			for (int f = 0; f < 300; f++, Engine.Step ())
				jet.transform.position += Vector3.right * dx;
			// DeltaAngle turns a yaw of 320 into −40, so moving left reads 40 and moving right
			// reads −40.
			seen += Mathf.RoundToInt (Mathf.DeltaAngle (0, jet.transform.eulerAngles.y)) + " ";
		}
		Assert.Equal ("40 -40 40 ", seen);
	}

	[Fact]
	public void EveryThirdSpawnIsABigHelicopter ()
	{
		Transform player = Obj ("Player").transform;
		player.position = new Vector3 (3, 5, 10);
		Make<EnemyManager> ("Enemies", m => { m.Enemy = Obj ("Small").transform; m.BigHeli = Obj ("Big").transform; m.Player = player; m.EnemyDelay = 1; });
		// With EnemyDelay 1, 6.5 s gives six spawns; the first letter of each name, S or B, shows
		// every third one is the big heli.
		Engine.Run (6.5f);
		var spawned = Array.FindAll (UnityEngine.Object.FindObjectsOfType<Transform> (), t => t.name.EndsWith ("(Clone)"));
		Assert.Equal ("SSBSSB", string.Concat (spawned.Select (t => t.name [0])));
		Assert.All (spawned, t => Assert.Equal (new Vector3 (0, 5, 160), t.position));
	}

	[Fact]
	public void GroundEnemyReachesWaypointsInOrderAndStopsWhenDead ()
	{
		Vector3[] at = { Vector3.zero, new Vector3 (0, 0, 50), new Vector3 (50, 0, 50), new Vector3 (50, 0, 100) };
		var tanks = new GroundEnemyMoveWayPoints[2];
		for (int i = 0; i < 2; i++)
			tanks [i] = Make<GroundEnemyMoveWayPoints> ("Tank", g => { g.WayPointObject = Points (at).transform; g.Speed = 20; });
		string reached = "";
		Vector3 stop = Vector3.zero;
		// Tank 1 is stopped at frame 60, and its z past 10 shows it had started moving. The
		// Contains check records each waypoint once, so the order of first arrival is what is
		// compared.
		for (int f = 0; f < 600; f++, Engine.Step ()) {
			if (f == 60) {
				tanks [1].IsAlive = false;
				stop = tanks [1].transform.position;
			}
			for (int i = 1; i < 4; i++)
				if (Vector3.Distance (tanks [0].transform.position, at [i]) < 10 && !reached.Contains ("" + i))
					reached += i;
		}
		Assert.Equal ("123", reached);
		Vector3 end = tanks [0].transform.position;
		Engine.Run (1);
		// One more second moves neither tank: tank 0 has finished its route and tank 1 is dead.
		Assert.True (end == tanks [0].transform.position && stop.z > 10 && stop == tanks [1].transform.position);
	}

	[Fact]
	public void HomingFighterIsDestroyedOnlyAfterBeingInsideAndTheNextLaunchHomes ()
	{
		var cam = Make<Camera> ("View", c => { c.tag = "MainCamera"; c.orthographic = true; c.orthographicSize = 100; });
		cam.transform.position = new Vector3 (0, 0, -10);
		Obj ("Target").tag = "Player";
		GameObject prefab = Prefab (typeof (EnemyScript), typeof (SuciderMovementScript));
		var homing = prefab.GetComponent<SuciderMovementScript> ();
		homing.tolerance = homing.speed = 1;
		var runway = Make<CarrierSpawnerScript> ("Runway", r => { r.enemy = prefab.GetComponent<EnemyScript> (); r.interval = 8; });
		runway.transform.position = new Vector3 (300, 0, 0);
		Engine.Run (1);
		var enemy = UnityEngine.Object.FindObjectOfType<SuciderMovementScript> ();
		// The runway at x 300 starts the fighter outside the orthographic view, yet it stays alive
		// while out of bounds.
		Assert.True (enemy.isOutOfBound () && enemy.gameObject.activeSelf);
		Engine.Run (3);
		Assert.True (enemy.gameObject.activeSelf);
		Engine.Run (3);
		Assert.False (enemy);
		Engine.Run (1.5f);
		var next = UnityEngine.Object.FindObjectOfType<SuciderMovementScript> ();
		Vector3 was = next.transform.position;
		Engine.Step ();
		// The next launch, 8 s after the first, is already moving in its first checked step.
		Assert.NotEqual (was, next.transform.position);
	}

	[Fact]
	public void TimeTriggerTogglesTheCannonAndEndsEachPassOn ()
	{
		var trigger = Make<TimeTriggerController> ("Boss", t => {
			t.gameObject.AddComponent<Cannon> ();
			t.triggerTime = new float[] { 1, 2, 3 };
			t.startDelay = 0.5f;
			t.loop = true;
		});
		var cannon = trigger.GetComponent<Cannon> ();
		string seen = "";
		// Samples are taken at 0.25 s and then every 0.5 s, so the sixteen characters cover 0.25
		// to 7.75 s of a loop with startDelay 0.5 and trigger times 1, 2 and 3.
		for (Engine.Run (0.25f); seen.Length < 16; Engine.Run (0.5f))
			seen += cannon.isTriggerOn ? 1 : 0;
		Assert.Equal ("1110000111111110", seen);
		trigger.enabled = false;
		Assert.False (cannon.isTriggerOn);
	}
}
