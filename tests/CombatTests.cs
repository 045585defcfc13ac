/*
 * Checks combat between HealthController units: exchanging fire, each enemy type's death, chained
 * building blasts and calls for help. The constructor adds a main camera and a sound manager for
 * every test. Unit and Ship build units, and Rewards checks the totals in Constants and the
 * Scorecard. Each test places its units, calls Engine.Step once, then deals damage and runs time.
 */
using System;
using AssemblyCSharp;
using UnityEngine;
using Xunit;
using T = HealthController.EnemyType;

public class CombatTests : GameTest
{
	public CombatTests ()
	{
		Obj ("Camera").AddComponent<Camera> ().tag = "MainCamera";
		Make<SoundManagerScript> ("Sound");
	}

	/// <summary>
	/// A kill is worth 5 XP, 100 cash and 2 gold, the ratios Rewards assumes. The position is set
	/// last, so any position set in a more callback is overwritten; units sit at (x, 0, 20).
	/// </summary>
	static HealthController Unit (T type, float x, string tag = "EnemyTank", Action<HealthController> more = null)
	{
		return Make<HealthController> (type + "", h => {
			h.tag = tag; h.enemyType = type; h.explosionParticle = Obj ("Boom");
			h.XP = 5; h.killCashValue = 100; h.killGoldValue = 2;
			h.toBlackenOnDeath = new Renderer[0]; h.ObjectsToDisable = new GameObject[0];
			Make<AIController> ("AIController", null, h.transform);
			h.gameObject.AddComponent<NavMeshAgent> ();
			h.gameObject.AddComponent<BoxCollider> ();
			h.gameObject.AddComponent<Rigidbody> ();
			if (more != null)
				more (h);
			h.transform.position = new Vector3 (x, 0, 20);
		});
	}

	/// <summary>
	/// Gives the unit a ShipController that follows itself and two child turrets of 60 damage, each
	/// with a rocket pod.
	/// </summary>
	static void Ship (HealthController h)
	{
		var s = h.gameObject.AddComponent<ShipController> ();
		s.toFollow = h.gameObject;
		s.shipTurrets = new TurretController[2];
		for (int i = 0; i < 2; i++)
			s.shipTurrets [i] = Make<TurretController> ("Turret", t => { t.turretDamage = 60; t.rocketController_01 = Make<RocketController> ("Pod", null, t.transform); }, h.transform);
	}

	/// <summary>
	/// Coins are expected to be cash / 50 and XP 5 per kill, so Rewards (100, 1, 0) expects 100
	/// cash, 2 coins, 5 XP, 1 kill and a score of 0.
	/// </summary>
	static void Rewards (int cash, int kills, int score)
	{
		Assert.Equal (new[] { cash, cash / 50, kills * 5, kills, score }, new[] { Constants.currentCash, Constants.currentCoin,
			Scorecard.GetInstance ().GetXP (), Scorecard.GetInstance ().EnemiesKilled, Scorecard.GetInstance ().GetDestructionScore () });
	}

	[Fact]
	public void PlayerAndShipShootEachOther ()
	{
		var player = Unit (T.TOWER, 0, "Player", h => {
			var heli = h.gameObject.AddComponent<NewHelicopterController> ();
			heli.helicopterMainRotor = heli.helicopterRearRotor = Obj ("Rotor", h.transform).transform;
			h.healthBar = Obj ("Bar").transform;
			Make<TurretController> ("Gun", t => { t.turretDamage = 60; t.bulletController = Make<BulletController> ("Barrel", null, t.transform); }, h.transform);
			Make<TurretAimScript> ("Aim", a => a.AimSprite = Obj ("Marker"), h.transform);
		});
		player.transform.position = Vector3.zero;
		var ship = Unit (T.SHIP, 0, more: Ship);
		int deaths = 0;
		player.onDeath += p => deaths++;
		Engine.Step ();
		// After one step the aim must pick the ship and put the marker at (400, 240, 0).
		Assert.True (ship.gameObject == TurretAimScript.getTargettedShip () && GameObject.Find ("Marker").transform.localPosition == new Vector3 (400, 240, 0));
		var gun = player.GetComponentInChildren<TurretController> ();
		gun.fire ();
		ship.GetComponent<ShipController> ().fireRocket ();
		Engine.Run (0.35f);
		// One 60-point bullet takes the ship from 100 to 40, and the bar at 0.4 shows the player
		// took one 60-point rocket hit.
		Assert.Equal (40, ship.health);
		Assert.Equal (0.4f, player.healthBar.localScale.x, 3);
		gun.fire ();
		Engine.Run (0.5f);
		gun.fire ();
		ship.getHitWithDamage (50);
		Engine.Run (3);
		// -20 is 40 less exactly one more 60-point shot, so the third shot and the 50-point hit
		// are expected to change nothing once the ship is dead.
		Assert.Equal (-20, ship.health);
		Assert.True (deaths == 1 && player.health == -20 && player.rigidbody.isKinematic && !player.GetComponent<NewHelicopterController> ().enabled);
		Assert.True (ship.transform.position.y < 0 && !ship.collider.enabled && ship.rigidbody.constraints == RigidbodyConstraints.FreezeAll);
		// Only the ship's kill pays; the player's death adds nothing.
		Rewards (100, 1, 0);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EachEnemyTypeDiesItsOwnWayWithRewards ()
	{
		Action<HealthController> jumps = h => h.gameObject.AddComponent<jumpAndFall> ();
		HealthController tank = Unit (T.TANK, 0, more: jumps), heli = Unit (T.HELICOPTER, 10), jeep = Unit (T.JEEP, 20, more: jumps);
		HealthController turret = Unit (T.LAND_TURRET, 30, more: Ship), ship = Unit (T.SHIP, 40, more: Ship), soldier = Unit (T.SOLDIER, 50, more: h => {
			Ship (h);
			Obj ("Head", h.transform).AddComponent<LookAtScript> ();
			h.Soldier = Obj ("Body", h.transform);
			h.Soldier.AddComponent<SoldierAnimScript> ();
			h.Soldier.AddComponent<Animation> ();
		});
		HealthController[] all = { tank, heli, jeep, turret, ship, soldier, Unit (T.TOWER, 60) };
		Engine.Step ();
		// Every unit dies from 100 damage: Rewards below counts seven kills and 700 cash.
		foreach (HealthController h in all)
			h.getHitWithDamage (100);
		Assert.True (soldier.Soldier.GetComponent<Animation> ().IsPlaying ("death"));
		Engine.Run (0.5f);
		foreach (HealthController h in all)
			Assert.Equal (h == heli, h.transform.FindChild ("AIController") != null || h.GetComponent<NavMeshAgent> () != null);
		Assert.True (tank.transform.position.y > 1 && jeep.transform.position.y > 1);
		Assert.True (heli.transform.position.y < 0 && heli.transform.eulerAngles.y > 100);
		Assert.False (turret.GetComponent<ShipController> ().enabled || turret.GetComponentInChildren<TurretController> ().enabled);
		Assert.False (soldier.GetComponent<ShipController> ().enabled || soldier.GetComponentInChildren<LookAtScript> ().enabled);
		Engine.Run (2.5f);
		// A destroyed Unity object converts to false, so the helicopter is gone by now.
		Assert.False (heli);
		Assert.True (tank.transform.position.y == 0 && ship.transform.position.y < 0 && ship.transform.eulerAngles.x > 300);
		Rewards (700, 7, 0);
	}

	[Fact]
	public void DestroyedBuildingDamagesAllButThePlayerAndChains ()
	{
		HealthController first = Unit (T.BUILDING, 0, "Untagged"), second = Unit (T.BUILDING, 10, "Untagged", h => h.health = 10);
		HealthController far = Unit (T.TOWER, 20), player = Unit (T.TOWER, 5, "Player");
		Obj ("Ground").AddComponent<BoxCollider> ().transform.position = new Vector3 (0, -1, 20);
		Engine.Step ();
		first.getHitWithDamage (100);
		// The blast drops the 10-health building to 0, which chains on; the far tower loses 10 and
		// the player is spared.
		Assert.Equal (new[] { 0f, 90, 100 }, new[] { second.health, far.health, player.health });
		Engine.Run (0.5f);
		Assert.Equal (-2, first.transform.position.y, 1);
		// Two buildings pay 200 cash and 20 destruction score but count no kill and no XP.
		Rewards (200, 0, 20);
	}

	[Fact]
	public void CallForHelpSendsOnlyTheMatchingBatch ()
	{
		Obj ("Player").tag = "Player";
		var caller = Unit (T.TOWER, 0);
		var ai = caller.GetComponentInChildren<AIController> ();
		// If health starts at 100, as in the first test, the 40 hit leaves 60, above
		// minHealthForHelp, and the 20 hit takes it to 40, below it.
		ai.canCallForHelp = true;
		ai.minHealthForHelp = 50;
		string[] tags = { "SAM", "AirAttack", "EnemyTank", "EnemyTank" };
		var agents = new NavMeshAgent[4];
		for (int i = 0; i < 4; i++) {
			agents [i] = Unit (T.TOWER, 10 * i + 10, tags [i]).GetComponent<NavMeshAgent> ();
			agents [i].GetComponentInChildren<AIController> ().batchId = i % 2;
			agents [i].GetComponentInChildren<AIController> ().canGoForHelp = i < 3;
		}
		Engine.Step ();
		caller.getHitWithDamage (40);
		caller.getHitWithDamage (20);
		// batchId runs 0, 1, 0, 1 and only helper 3 may not go, so only the batch-0 helpers 0 and
		// 2 head for the origin.
		Assert.Equal (new[] { true, false, true, false }, Array.ConvertAll (agents, a => a.hasPath && a.destination == Vector3.zero));
		// Asking batch 1 instead sends helper 1; helper 3 is batch 1 too but still stays.
		ai.helperIsDifferentBatch = true;
		ai.batchIdForHelp = 1;
		caller.getHitWithDamage (1);
		Assert.True (agents [1].hasPath && !agents [3].hasPath);
	}
}
