/*
 * Spawns an enemy every EnemyDelay seconds at x = 0, at the player's height and 150 units ahead of
 * the player on z; the static INSTANCE gives access to the manager.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{

	public Transform Enemy;
	public Transform Player;
	public Transform BigHeli;
	public float EnemyTimer = 0;
	public float EnemyDelay = 10.0f;
	public float BigHeliModulo = 3.0f;	
	public float SpawnTillBigHeli = 1.0f; 
	public static EnemyManager INSTANCE;
	
	private EnemyManager()
	{
		INSTANCE = this;
	}
	
	public static EnemyManager GetInstance()
	{
		if(INSTANCE == null)
		{
			new EnemyManager();
		}
		return INSTANCE;
	}
	
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
       EnemyTimer += Time.deltaTime;
	   if(EnemyTimer > EnemyDelay)
	   {
		   EnemyTimer = 0;
		   // SpawnTillBigHeli counts spawns from 1, so with modulo 3 the third, sixth and ninth
		   // spawns are BigHeli and all others are Enemy.
		   if(SpawnTillBigHeli % BigHeliModulo == 0)
		   { 
	   			Instantiate(BigHeli, new Vector3(0,Player.position.y,Player.position.z+150), Quaternion.identity);
				SpawnTillBigHeli++;
		   }
		   else
		   { 
	   			Instantiate(Enemy, new Vector3(0,Player.position.y,Player.position.z+150), Quaternion.identity);
				SpawnTillBigHeli++;
		   }
	   }
    }
}
