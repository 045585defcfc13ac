using UnityEngine;

/// <summary>
/// A carrier's runway: launches an enemy every interval seconds, turned to fly left when it
/// spawns from the right.
/// </summary>
public class CarrierSpawnerScript : MonoBehaviour {
	public EnemyScript enemy;
	public float interval = 3f;

	private bool spawnFromRight;
	private float nextSpawn;

	public void setSpawnFromRight (bool fromRight) {
		spawnFromRight = fromRight;
	}

	void Update () {
		if (enemy == null || Time.time < nextSpawn) return;
		nextSpawn = Time.time + interval;
		EnemyScript spawned = ObjectPool.Spawn(enemy, transform.position);
		spawned.transform.rotation = Quaternion.Euler(0, spawnFromRight ? 180 : 0, 0);
	}
}
