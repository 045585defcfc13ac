using UnityEngine;

/// <summary>
/// Pools the train prefab at start. spawnTrain takes a pooled train, re-enables its collider and
/// renderer, hides its "AnimatedSprite" child and parents it at the spawner's origin.
/// </summary>
public class TrainSpawnerScript : MonoBehaviour {
	
	[SerializeField]
	private EnemyScript TrainPrefab;
	// Use this for initialization
	void Start () {
		ObjectPool.CreatePool(TrainPrefab);
	}
	
	public void spawnTrain(){
		// spawnTrain depends on the pool made in Start. The train spawns far away and is then
		// moved to local zero below.
		GameObject train = ObjectPool.Spawn(TrainPrefab,new Vector3(1000,1000,0)).gameObject;
		train.collider.enabled = true;
		train.renderer.enabled = true;
		
		train.transform.FindChild ("AnimatedSprite").gameObject.SetActive(false);

		train.transform.parent = gameObject.transform;
		train.transform.localPosition = new Vector3(0,0,0);
		// Zeroing local rotation makes the train face the same way as the spawner.
		train.transform.localEulerAngles = new Vector3(0,0,0);
		
		print("spawning!!!!!!!!");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
