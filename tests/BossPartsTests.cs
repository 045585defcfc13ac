/*
 * Drives the boss tank parts through the engine. Each TankPartCollision part gets a cannon, a
 * trigger collider, a hit animation and a death animation. A part is struck either by a bullet
 * placed on it one step before or by a bomb handler called directly, and the field dead counts the
 * onPartDestroyedEvent calls. The constructor puts the animation and bullet templates under an
 * inactive Prefabs object, clears the boss constants and subscribes the counter. Dispose
 * unsubscribes it, since the event is static and would otherwise keep counting for later tests.
 */
using UnityEngine;
using Xunit;

public class BossPartsTests : GameTest, System.IDisposable
{
	int dead;
	void Count () { dead++; }
	Transform prefabs;

	public BossPartsTests ()
	{
		prefabs = Obj ("Prefabs").transform;
		prefabs.gameObject.SetActive (false);
		// BossHealth starts at zero because the first test expects exactly 40 once two parts of
		// share 0.4 exist.
		Constant.BossHealth = 0;
		Constant.IsSeaLevel = false;
		TankPartCollision.onPartDestroyedEvent += Count;
		Make<SoundManagerScript> ("Sound");
	}

	public void Dispose () { TankPartCollision.onPartDestroyedEvent -= Count; }

	// A clip of three frames at 10 fps: the second hides the parent, the third ends it.
	T Anim<T> (string clip) where T : Component
	{
		GameObject go = Obj (clip, prefabs);
		go.AddComponent<Renderer> ();
		go.AddComponent<tk2dSpriteAnimator> ().clips = new[] { new tk2dSpriteAnimationClip { name = clip, fps = 10, frames = System.Array.ConvertAll (new[] { "", "DisbleRenderOfParent", "AnimationEnded" }, e => new tk2dSpriteAnimationFrame { eventInfo = e }) } };
		return go.GetComponent<T> () ?? go.AddComponent<T> ();
	}

	TankPartCollision Part (float x, float share, GameObject claws = null)
	{
		// A part is a head only when claws are given. The claws object is written into the Claw
		// field by reflection because that field is not public.
		return Make<TankPartCollision> ("Part", p => {
			p.transform.position = Vector3.right * x;
			p.healthPercentage = share;
			p.isHead = claws != null;
			typeof (TankPartCollision).GetField ("Claw", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue (p, claws);
			p.gameObject.AddComponent<Rigidbody> ();
			p.gameObject.AddComponent<BoxCollider> ().isTrigger = true;
			// The cannon is switched on so that tests can check that destroying the part turns it
			// off.
			p.gameObject.AddComponent<Cannon> ().triggerOn ();
			p.hitAnimationPrefab = Anim<HitAnimationHandler> ("Hit");
			p.deathAnimation = Anim<tk2dSpriteAnimator> ("Blast");
			// With blastOffset set to up, the blast for a part at x = 2 appears at (2, 1, 0), as
			// the second test checks.
			p.blastOffset = Vector3.up;
		});
	}

	static PlayerBullet Shoot (TankPartCollision part, bool player = true)
	{
		// A speed of 0 keeps the bullet where it is placed, on the part, so the single step that
		// follows resolves the hit.
		PlayerBullet b = Make<PlayerBullet> ("Bullet", x => { x.speed = 0; x.isPlayerBullet = player; x.gameObject.AddComponent<BoxCollider> (); });
		b.transform.position = part.transform.position;
		Engine.Step ();
		return b;
	}

	/// <summary>
	/// Calls the bomb handler directly with a fresh collider, with no physics step involved.
	/// </summary>
	static void Bomb (TankPartCollision part) { part.onBombCollisionEffect (Obj ("Bomb").AddComponent<BoxCollider> ()); }

	[Fact]
	public void PlayerCannonDestroysClawThenHead ()
	{
		GameObject claws = Obj ("Claws");
		TankPartCollision claw = Part (4, 0.4f), head = Part (8, 0.4f, claws);
		claw.transform.parent = claws.transform;
		FireCannonsOnButtonPress button = Make<FireCannonsOnButtonPress> ("Fire", f => f.Button = Obj ("Btn").AddComponent<tk2dUIItem> ());
		Make<Cannon> ("Gun", c => c.bullet = Make<PlayerBullet> ("Shot", b => b.gameObject.AddComponent<BoxCollider> (), prefabs));
		Engine.Step ();
		// Two parts of share 0.4 are expected to give a boss health of 40.
		Assert.Equal (40f, Constant.BossHealth);
		button.Down ();
		// Three seconds of fire should destroy the claw and then the head, leaving both parts and
		// the head's cannon off.
		Engine.Run (3f);
		Assert.Equal (2, dead);
		Assert.False (claw.gameObject.activeSelf || head.gameObject.activeSelf || head.GetComponent<Cannon> ().isTriggerOn);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void BulletsAndBombsDestroyAPartOnceWithItsAnimations ()
	{
		TankPartCollision part = Part (2, 0.8f);
		Cannon cannon = part.GetComponent<Cannon> ();
		cannon.laserInstace = Make<PlayerBullet> ("Laser");
		ObjectPool.CreatePool (part.hitAnimationPrefab); // the scene pools its hit effects
		Engine.Step ();
		// An enemy bullet and a bomb leave the part alive, and the first player bullet is expected
		// to be gone after its hit; only the second player hit destroys the part.
		Shoot (part, false);
		Bomb (part);
		// Assert.False on the bullet relies on the object's bool conversion, which is false once
		// the object is destroyed.
		Assert.False (Shoot (part));
		Assert.True (dead == 0 && cannon.isTriggerOn && Object.FindObjectOfType<HitAnimationHandler> ());
		Shoot (part);
		Assert.Equal (1, dead);
		Assert.False (cannon.isTriggerOn || cannon.laserInstace.gameObject.activeSelf);
		GameObject blast = GameObject.Find ("Blast(Clone)");
		Assert.Equal (new Vector3 (2, 1, 0), blast.transform.position);
		// The blast clip's hide frame fires at 0.1 s, so after 0.15 s the part is hidden while the
		// blast still plays. Another 0.1 s passes the end frame at 0.2 s, and the blast goes.
		Engine.Run (0.15f);
		Assert.True (!part.gameObject.activeSelf && blast.activeSelf);
		Engine.Run (0.1f);
		Assert.False (blast.activeSelf || Object.FindObjectOfType<HitAnimationHandler> ());
		// A bomb on the destroyed part does not count a second time, but it still plays a visible
		// hit effect, which ends within 0.25 s.
		Bomb (part);
		Assert.Equal (1, dead);
		Assert.True (Object.FindObjectOfType<HitAnimationHandler> ().renderer.enabled);
		Engine.Run (0.25f);
		Assert.False (Object.FindObjectOfType<HitAnimationHandler> ());
	}

	[Fact]
	public void HeadTakesNoDamageWhileAClawIsActive ()
	{
		GameObject claws = Obj ("Claws"), claw = Obj ("Claw", claws.transform);
		TankPartCollision head = Part (0, 0.4f, claws);
		Engine.Step ();
		// While a claw under the claws object is active, five shots and a bomb do no damage. Once
		// the claw is off, the third shot after that destroys the head.
		for (int i = 0; i < 5; i++)
			Shoot (head);
		Bomb (head);
		claw.SetActive (false);
		Shoot (head);
		Shoot (head);
		Assert.Equal (0, dead);
		Shoot (head);
		Assert.Equal (1, dead);
	}

	[Fact]
	public void OverlappingPlayerIsHurtEveryStep ()
	{
		Make<Camera> ("Cam", c => c.tag = "MainCamera");
		HealthController player = Make<HealthController> ("Player", h => {
			h.tag = Constant.TAG_PLAYER;
			h.gameObject.AddComponent<PlayerCollisionScript> ().gameObject.AddComponent<BoxCollider> ();
		});
		Part (0, 1);
		Engine.Step ();
		float full = player.health;
		Engine.Run (0.1f);
		// 0.1 s of overlap with the part is expected to take exactly 3 health.
		Assert.Equal (full - 3, player.health);
	}

	[Fact]
	public void BossCannonShotHurtsThePlayerAndIsRecycled ()
	{
		Obj ("Cam").tag = "MainCamera";
		HealthController player = Make<HealthController> ("Player", h => {
			h.transform.position = Vector3.right * 2;
			h.gameObject.AddComponent<PlayerCollisionScript> ().gameObject.AddComponent<Rigidbody> ().gameObject.AddComponent<BoxCollider> ();
		});
		Part (0, 1).GetComponent<Cannon> ().bullet = Make<PlayerBullet> ("Shot", b => { b.isPlayerBullet = false; b.gameObject.AddComponent<BoxCollider> ().isTrigger = true; }, prefabs);
		// Within 0.2 s, the part's cannon should hit the player at x = 2 for 10, and the shot
		// should no longer be in the scene.
		Engine.Run (0.2f);
		Assert.Equal (90, player.health);
		Assert.Null (Object.FindObjectOfType<PlayerBullet> ());
	}

	[Fact]
	public void LevelColourAndTextureSprite ()
	{
		tk2dSprite a = Make<tk2dSprite> ("A", x => x.size = new Vector2 (4, 2));
		// Level 2 picks the second colour, so the colour list is indexed from level 1.
		new SpriteGroupColorPerLevel { sprites = new[] { a }, colors = new[] { Color.red, Color.blue } }.ApplyColorForLevel (2);
		Assert.Equal (Color.blue, a.color);
		a.gameObject.AddComponent<TextureTestScript> ().tex = new Texture2D (64, 32);
		Engine.Step ();
		Transform made = GameObject.Find ("Sprite").transform;
		// The sprite made from the 64 by 32 texture is expected to be 4 by 2 world units and set
		// at z = -1.
		Assert.Equal (new Vector3 (4, 2, 0), made.GetComponent<tk2dSprite> ().GetBounds ().size);
		Assert.Equal (-1, made.position.z);
	}
}
