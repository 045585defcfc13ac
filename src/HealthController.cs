/*
 * Tracks the health of a player, enemy or building, applies damage and runs its death sequence.
 * getHitWithDamage lowers health, rescales the optional health bar, and branches by tag: enemies
 * and the player explode and schedule DelayedDestroy 0.2 seconds later, wounded enemies may summon
 * allies through callHelpingNPC, and buildings deal splash damage to nearby HealthControllers.
 * Each hit then sends a hit or death hook message to sibling scripts. DelayedDestroy pays kill
 * rewards, invokes and clears onDeath, tears down components per enemy type, adds score, blackens
 * renderers and launches the gun and turret as loose physics parts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using AssemblyCSharp;

public class HealthController : MonoBehaviour
{
	public GameObject Soldier;
	public int XP;
	public enum EnemyType {TANK, SOLDIER, JEEP, LAND_TURRET, SHIP, TOWER, HELICOPTER, BUILDING}
	public EnemyType enemyType;
	/// <summary>
	/// Incremented once per hit that lands while health is still above zero.
	/// </summary>
	private int hits;

	public int DestructionScore = 10;
	public int BuildingDestructionScore = 10;

	private Camera MainCameraObject;

	public AudioClip ac;
	public Transform healthBar; //health Bar to fixed UI health bar
	public GameObject explosionParticle;

	public float splashBombRadius = 15f;
	public float splashBombDamage = 10f;


	public float damage = 10f;
	/// <summary>
	/// Snapshot taken in Start; the health bar divides current health by it, so it must be set
	/// before the first hit.
	/// </summary>
	private float totalHealth; //Total health of anything gameobject (alive)
	public float health = 100f;

	//Ship destruction variables
	public System.Action<HealthController> onDeath=delegate(HealthController obj){};
	/// <summary>
	/// Added to Constants.currentCash when a non-player object is torn down in DelayedDestroy;
	/// killGoldValue goes to currentCoin the same way.
	/// </summary>
	public int killCashValue=700;
	public int killGoldValue;

	/// <summary>
	/// Colour modification for destruced ships
	/// </summary>
	public Renderer[] toBlackenOnDeath;
	/// <summary>
	/// Applied to every material of every renderer in toBlackenOnDeath.
	/// </summary>
	public Color deadColor;
	
	
	public GameObject gun,turret;
	/// <summary>
	/// Only y is kept from the inspector; x and z are overwritten with random values at death.
	/// </summary>
	public Vector3 forceVectorGun,forceVectorTurret;

	/// <summary>
	/// Deactivated at death only when this object also has a ShipController.
	/// </summary>
	public GameObject[] ObjectsToDisable;

	/// <summary>
	/// Seconds DestroyAfterTime waits before destroying the object.
	/// </summary>
	private float TimeToReclaim = 5;


	public float TotalHealth{
		get{
			return totalHealth;}
	}


	void Start () {
		MainCameraObject=GameObject.FindGameObjectWithTag ("MainCamera").GetComponentInChildren<Camera> ();



		// The saved player health replaces the inspector value before the snapshot below, so the
		// bar scales against the saved value.
		if (gameObject.CompareTag (Constants.TANK3D_TAG_PLAYER)) {
			health = PlayerPreferenceManager.GetPlayerHealth();
		}

		// Must come after the player override, or the bar would scale against the inspector value.
		totalHealth = health;
	}
	
	void Update () {

		if (gameObject.CompareTag (Constants.TANK3D_TAG_ENEMY)) {
			Vector3 screenPosition = MainCameraObject.WorldToScreenPoint (gameObject.transform.position);
		}
		
	}

	public void enableHPSlider(bool val){
	}

	//Missiles calls 
	public void getHitWithDamage (float damage)
	{


		// Health only decreases here, so once it reaches zero every later hit returns at once; the
		// death branches, explosion and death hook therefore run only on the first hit that takes
		// health to zero or below.
		if (health <=0){
			return;
		}
		hits ++;
		//On Hit
		health -= damage;
		
		if (healthBar != null) {

			Vector3 scale = healthBar.localScale;
			// Scale x is the remaining fraction: 100 starting health hit for 25 leaves 75, giving
			// 0.75. It is not clamped, so health 20 hit for 30 gives -10 and a scale of -0.1.
			scale.x = health / totalHealth;
			healthBar.localScale = scale;
		}
		
		// The enemy path needs an AIController in the children; each access looks it up again.
		if (this.gameObject.CompareTag (Constants.TANK3D_TAG_ENEMY)) {
			
			if (health <= 0) {
			
				// A dying enemy that may call for help summons its helpers before the explosion
				// spawns.
				if(this.GetComponentInChildren<AIController>().canCallForHelp){
					Debug.Log("calling for help");
					callHelpingNPC();
				}
				
				Instantiate (explosionParticle, transform.position, transform.rotation);

				// Invoke finds DelayedDestroy by name, so renaming that method silently stops the
				// teardown.
				Invoke("DelayedDestroy",0.2f);

				// Soldier must reference an object carrying SoldierAnimScript.
				if (enemyType == EnemyType.SOLDIER) {
					Soldier.GetComponent<SoldierAnimScript>().setAnimState("death");
				}
				
			} else if (health <= this.GetComponentInChildren<AIController> ().minHealthForHelp  &&  this.GetComponentInChildren<AIController> ().canCallForHelp) {
				
					// Reached on every surviving hit at or below minHealthForHelp, not only the
					// first, while canCallForHelp stays true.
					Debug.Log ("calling for help");
					callHelpingNPC ();
			}

		}
		else if (gameObject.CompareTag (Constants.TANK3D_TAG_PLAYER)) {
			// The player explodes the same way; DelayedDestroy then takes its player-only path.
			if (health <= 0) {
				Instantiate (explosionParticle, transform.position, transform.rotation);
				Invoke("DelayedDestroy",0.2f);
			}
			
			
		}
		else if(enemyType == EnemyType.BUILDING && health <= 0)
		{
			// Reached only by objects that are neither enemy- nor player-tagged, are typed
			// BUILDING and are at or below zero health.
			Instantiate (explosionParticle, transform.position, transform.rotation);
			// Every collider within splashBombRadius is checked. The building's own controller is
			// already at or below zero, so that recursive call returns at once, while a nearby
			// building with 5 health hit for 10 dies and splashes in turn.
			Collider[] hitColliders = Physics.OverlapSphere(transform.position,splashBombRadius);
			List<HealthController> damaged = new List<HealthController>();
			foreach(Collider c in hitColliders)
			{
				// Player-tagged colliders are excluded from building splash damage.
				if(!c.CompareTag(Constants.TANK3D_TAG_PLAYER))
				{
					HealthController hc = c.GetComponent<HealthController>();
					// Colliders without a HealthController, such as terrain, are skipped, and an
					// object with several colliders is damaged once.
					if(hc != null && !damaged.Contains(hc))
					{
						damaged.Add(hc);
						print("Damaging" + c.name);
						hc.getHitWithDamage(splashBombDamage);
					}
				}
			}
			Invoke("DelayedDestroy",0.2f);
			
			// exaggerate destruction
			LeanTween.move(this.gameObject,this.transform.position + new Vector3(0,-2,0),.25f);
			// Random.Range with float arguments tilts the wreck by 0 to 2 degrees on x and z over
			// the same 0.25 seconds.
			LeanTween.rotate(this.gameObject,this.transform.rotation.eulerAngles + new Vector3(UnityEngine.Random.Range(0,2.0f),0,UnityEngine.Random.Range(0,2.0f)),.25f);
			this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y - .2f,this.gameObject.transform.position.z);
			GameObject.FindObjectOfType<SoundManagerScript>().playSound(Constant.Sounds.MISSILEEXPLOSION);
			
		}
		
		
		// SendMessage calls the named method on every script on this object; DontRequireReceiver
		// keeps it quiet when none defines it.
		if(health<=0) {
			
			SendMessage ("HealthControllerDeathHook", SendMessageOptions.DontRequireReceiver);
		} else {
			
			SendMessage ("HealthControllerHitHook", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Scans air-attack, enemy and SAM tagged objects and sends each one whose AIController has
	/// canGoForHelp and a matching batchId toward the player. The target batch is this object's
	/// batchId, or batchIdForHelp when helperIsDifferentBatch is set. Each scanned object needs an
	/// AIController in its children and each match needs a NavMeshAgent; the caller itself is not
	/// excluded.
	/// </summary>
	private void callHelpingNPC(){
		GameObject[] gos;
		

		gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_AIRATTACK);
		foreach(GameObject go in gos){
			var batchId = this.GetComponentInChildren<AIController>().batchId;
			if(this.GetComponentInChildren<AIController>().helperIsDifferentBatch){
				batchId = this.GetComponentInChildren<AIController>().batchIdForHelp;
			}
			if(go.GetComponentInChildren<AIController>().canGoForHelp
			   && go.GetComponentInChildren<AIController>().batchId == batchId){
				Debug.Log(go.name);
				// Helpers get one destination, the player's position at this moment, and are not
				// made to follow afterwards.
				Vector3 dest = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;
				go.GetComponent<NavMeshAgent>().SetDestination(dest);
				
			}
		}


		
		gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		foreach(GameObject go in gos){
			var batchId = this.GetComponentInChildren<AIController>().batchId;
			if(this.GetComponentInChildren<AIController>().helperIsDifferentBatch){
				batchId = this.GetComponentInChildren<AIController>().batchIdForHelp;
			}
			if(go.GetComponentInChildren<AIController>().canGoForHelp
			   && go.GetComponentInChildren<AIController>().batchId == batchId){
				Debug.Log(go.name);
				Vector3 dest = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;
				go.GetComponent<NavMeshAgent>().SetDestination(dest);
				
			}
		}


		
		gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_SAM);
		foreach(GameObject go in gos){
			var batchId = this.GetComponentInChildren<AIController>().batchId;
			if(this.GetComponentInChildren<AIController>().helperIsDifferentBatch){
				batchId = this.GetComponentInChildren<AIController>().batchIdForHelp;
			}
			if(go.GetComponentInChildren<AIController>().canGoForHelp
			   && go.GetComponentInChildren<AIController>().batchId == batchId){
				Debug.Log(go.name);
				Vector3 dest = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;
				go.GetComponent<NavMeshAgent>().SetDestination(dest);
				
			}
		}

	}
	
	private IEnumerator showExplosion ()
	{
		yield return new WaitForSeconds (2f);
	}
	
	
	void DelayedDestroy ()
	{
		
		// Every non-player object pays kill rewards here, buildings included.
		if (!CompareTag(Constants.TANK3D_TAG_PLAYER)) {
			Constants.currentCash += killCashValue;
			Constants.currentCoin += killGoldValue;
			
		} else {
			// The player's wreck stops responding to physics and helicopter control, tilts and
			// sinks over about five seconds, notifies listeners, then returns before any scoring
			// or enemy teardown.
			this.rigidbody.isKinematic = true;
			this.GetComponent<NewHelicopterController>().enabled = false;
			
			//for jets
			LeanTween.rotateLocal (gameObject, new Vector3 (-19.60388f, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z), 4.5f);
			LeanTween.moveLocalY (gameObject, -2.0226f, 4.9f).setEase (LeanTweenType.easeInQuart);
			
			onDeath(this);
			onDeath = delegate(HealthController obj){};
			return;

		}
		
		// onDeath is reset to an empty delegate right after being invoked, so each current
		// subscriber is called once and a later call finds nothing attached.
		onDeath(this);
		onDeath=delegate(HealthController obj){};
		// Set only for tank and jeep, which play jumpAndFall; when set, a ship-controlled wreck's
		// rigidbody is not frozen below.
		bool collaps = false;
		
		//To disable the AI sections after the enemy/npc gets killed
		
		switch (enemyType) {
		// Each case that destroys an AI child expects one named exactly AIController. BUILDING has
		// no case and gets only the shared steps after the switch.
		case EnemyType.TANK:
			Destroy (transform.FindChild ("AIController").gameObject);
			Destroy (GetComponent<NavMeshAgent> ());

			StartCoroutine("showExplosion");
			Debug.Log("TANK Jump");
			gameObject.GetComponent<jumpAndFall>().jump();
			collaps = true;

			break;
		case EnemyType.HELICOPTER:
			LeanTween.rotateY (gameObject, 2080f, 4f);
			LeanTween.moveY (gameObject, -10, 3f);
			StartCoroutine("showExplosion");
			// The helicopter is destroyed after 2.3 seconds, before its 3 and 4 second tweens
			// finish.
			Destroy (gameObject, 2.3f);
			break;
		case EnemyType.JEEP:
			Destroy (transform.FindChild ("AIController").gameObject);
			Destroy (GetComponent<NavMeshAgent> ());
			Debug.Log ("Jeep Jump");
			gameObject.GetComponent<jumpAndFall>().jump ();
			collaps = true;
			StartCoroutine("showExplosion");
			break;
		case EnemyType.LAND_TURRET:
			StartCoroutine("showExplosion");
			Destroy (transform.FindChild ("AIController").gameObject);
			foreach(var shipTurret in gameObject.GetComponent<ShipController>().shipTurrets){
				shipTurret.enabled=false;
			}
			gameObject.GetComponent<ShipController>().enabled=false;
			Destroy (GetComponent<NavMeshAgent> ());
			break;
		case EnemyType.SHIP:
			Destroy (transform.FindChild ("AIController").gameObject);
			Destroy (GetComponent<NavMeshAgent> ());
			LeanTween.rotateLocal (gameObject, gameObject.transform.localRotation.eulerAngles + new Vector3(-25,0,0), 4.5f);
			LeanTween.moveLocalY (gameObject, -3.4f, 4.9f).setEase (LeanTweenType.easeInQuart);
			// Only the ship disables its main collider here; the loop below also disables every
			// BoxCollider.
			collider.enabled=false;
			break;
		case EnemyType.SOLDIER:
			Destroy (transform.FindChild ("AIController").gameObject);
			Destroy (GetComponent<NavMeshAgent> ());
			// The soldier case expects a ShipController and a LookAtScript in its hierarchy.
			gameObject.GetComponent<ShipController>().enabled=false;
			gameObject.GetComponentInChildren<LookAtScript>().enabled=false;
			
			
			break;
		case EnemyType.TOWER:
			Destroy (transform.FindChild ("AIController").gameObject);
			Destroy (GetComponent<NavMeshAgent> ());
			StartCoroutine("showExplosion");
			break;
		}
		
		
		Debug.Log ("^^^^Killed enemy with XP^^^^:" + XP);
		// Buildings add BuildingDestructionScore; every other type adds its XP.
		if(enemyType == EnemyType.BUILDING)
		{
			Scorecard.GetInstance ().AddDestructionScore (BuildingDestructionScore);
		}
		else{
			Scorecard.GetInstance ().AddXP (XP);
		}
		
		Debug.Log ("^^^^Scorecard.GetInstance ().GetXP ()^^^^" + Scorecard.GetInstance ().GetXP ());
		
		// Renderer.materials returns per-renderer material instances, so recoloring does not
		// change other objects sharing the same material.
		for (int i=0; i<toBlackenOnDeath.Length; i++) {
			for (int j=0; j<toBlackenOnDeath[i].materials.Length; j++) {
				toBlackenOnDeath [i].materials [j].color = deadColor;
			}
		}
		
		// Untagging takes the wreck out of tag-based searches such as callHelpingNPC, and
		// out of the enemy branch if it is hit again.
		tag = "Untagged";
		// Only BoxColliders are disabled; other collider types stay active.
		foreach (var collider in gameObject.GetComponents<BoxCollider>()) {
			collider.enabled=false;
		}
		
		// Particle systems, rockets and ObjectsToDisable are shut off only when a ShipController
		// is present.
		var ship = GetComponent<ShipController> ();
		if (ship != null) {
			if (!collaps) {
				rigidbody.constraints=RigidbodyConstraints.FreezeAll;
			}
			ParticleSystem[] pss = transform.GetComponentsInChildren<ParticleSystem> ();
			foreach (ParticleSystem ps in pss) {
				ps.gameObject.SetActive(false);
			}
			RocketController[] rockets = transform.GetComponentsInChildren<RocketController> ();
			foreach (RocketController rc in rockets) {
				rc.gameObject.SetActive(false);
			}
			foreach(GameObject obj in ObjectsToDisable){
				obj.SetActive(false);
			}
		}
		
		// Integer bounds passed to the int overload of Random.Range, whose maximum is exclusive,
		// so x and z land in -10 to 9.
		int minForceX = -10;
		int maxForceX = 10;
		int minForceZ = -10;
		int maxForceZ = 10;
		
		// Parts that already have a Rigidbody are skipped. Each launched part gets its own
		// Rigidbody and BoxCollider, set to ignore collisions with this object's collider.
		if(gun != null && gun.GetComponent<Rigidbody>() == null)
		{
			Rigidbody gunRb = gun.AddComponent<Rigidbody>();
			Physics.IgnoreCollision(gun.AddComponent<BoxCollider>(), transform.collider);
			
			// For example, forceVectorGun with y 6 may become (3, 6, -7), applied as a single
			// impulse.
			forceVectorGun.Set(UnityEngine.Random.Range(minForceX, maxForceX),forceVectorGun.y, UnityEngine.Random.Range(minForceZ, maxForceZ));
			
			gun.rigidbody.AddForce(forceVectorGun,ForceMode.Impulse);
			
		}
		
		if(turret != null && turret.GetComponent<Rigidbody>() == null)
		{
			Rigidbody turretRb = turret.AddComponent<Rigidbody>();
			Physics.IgnoreCollision(turret.AddComponent<BoxCollider>(), transform.collider);
			
			forceVectorTurret.Set(UnityEngine.Random.Range(minForceX, maxForceX),forceVectorTurret.y, UnityEngine.Random.Range(minForceZ, maxForceZ));
			
			turret.rigidbody.AddForce(forceVectorTurret,ForceMode.Impulse);
		}
		
	}
	
	/// <summary>
	/// Destroys the object TimeToReclaim seconds, 5 by default, after being started as a coroutine.
	/// </summary>
	private IEnumerator DestroyAfterTime()
	{
		yield return new WaitForSeconds(TimeToReclaim);
		Destroy(gameObject);
	}
	
}
