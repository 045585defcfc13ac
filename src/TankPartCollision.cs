/*
 * Handles damage for one boss part. Start sets the part's health from the current episode and
 * level and adds it to Constant.BossHealth. Player bullets and bombs then reduce that health, with
 * a hit effect and sound. At zero, the part plays a pooled death animation, switches off its
 * Cannon and raises the static onPartDestroyedEvent once. A head part takes no damage until every
 * claw child is inactive. Touching the player hurts the player on every physics step.
 */
using UnityEngine;
using System.Collections;

public class TankPartCollision : MonoBehaviour {

    /// <summary>
    /// This is only the starting value; Start replaces it with a level-based figure.
    /// </summary>
    const float MAX_HEALTH = 100;

    [Range(0, 1)]
    public float healthPercentage = 0.1f;

    public float BASE_HEALTH;

    //hold information about unit, in our case what type of unit is that
    public DTO.UnitMetaInfo mMetaIfo;

    private float CurrentHealth = MAX_HEALTH;
    private bool isDestroyed = false;

    [SerializeField]
    private GameObject Claw;

    public bool isHead = false;
    private int clawCount = 2;

    void Start () {
        tk2dSprite spr = GetComponent<tk2dSprite>();
        if (spr != null)
        {
            clrOrig = spr.color;
        }

        // used for death effect
        ObjectPool.CreatePool(deathAnimation);

        // The global level number is (episode - 1) * LEVEL_PER_EPISODE + level, so episode 2,
        // level 3 with 10 levels per episode gives 13. That level's health is multiplied by 50 and
        // by healthPercentage, so 20 becomes 20 * 50 * 0.1 = 100.
        CurrentHealth = Constant.getEnemyHealth((Constant.CURRENT_EP - 1) * Constant.LEVEL_PER_EPISODE + Constant.CURRENT_LVL) * 50f * healthPercentage;
        // Each part adds its own health, so the boss total is the sum over all parts.
        Constant.BossHealth += CurrentHealth;
    }
	

	void Update () {
        // Waking the rigidbody every frame keeps it from sleeping, since a sleeping body stops
        // reporting trigger contacts.
        if (gameObject.rigidbody != null) gameObject.rigidbody.WakeUp();
    }
    /// <summary>
    /// The event is static, so listeners hear of every part's death with no hint of which part it
    /// was.
    /// </summary>
    public static event System.Action onPartDestroyedEvent;
    /// <summary>
    /// Deals 1 damage to the player on each physics step the overlap lasts.
    /// </summary>
    public void OnTriggerStay(Collider colObject) {
        if (colObject.gameObject.tag.Equals(Constant.TAG_PLAYER)) {
            print("colliding with player TANK PARTTT");
            PlayerCollisionScript playerCol = colObject.gameObject.GetComponent<PlayerCollisionScript>();
            playerCol.damagePlayer(1);

        }
    }

    public HitAnimationHandler hitAnimationPrefab;
    public tk2dSpriteAnimator deathAnimation;
    public Vector3 blastOffset;

    public void OnTriggerEnter(Collider colObject) {

        // Only a part with a rigidbody reacts to bullets.
        if (base.gameObject.rigidbody != null) {
            PlayerBullet pBullet = colObject.gameObject.GetComponent<PlayerBullet>();
            if (pBullet != null) {
                if (pBullet.isPlayerBullet) {
                    if (!pBullet.isLaser) {
                        // A laser bullet is left alive, while any other player bullet returns to
                        // its pool.
                        colObject.gameObject.GetComponent<PlayerBullet>().Recycle(); // destory the bullet
                    }
                    // A head absorbs the hit. The hit that finds all claws inactive only clears
                    // isHead, so damage starts with the next hit.
                    if (isHead) {
                        if (areClawsDestoryed()) {
                            isHead = false;
                        }
                        return;
                    }

                    if (hitAnimationPrefab != null) {
                        Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
                        GameObject effect = ObjectPool.Spawn(hitAnimationPrefab, colObject.transform.position).gameObject;
                        effect.transform.Translate(new Vector3(0, 0, -0.5f));
                    }

                    hitColorFlash();

                    CurrentHealth -= pBullet.DAMAGE;
                    // The isDestroyed check makes the death steps run once, even when later hits
                    // push health further below zero.
                    if (CurrentHealth <= 0 && isDestroyed == false) {
                        if (deathAnimation != null)
                        {
                            tk2dSpriteAnimator effect = getDeathAnimation();
                            effect.AnimationEventTriggered = HandleAnimationEvent;
                            effect.PlayFrom(0);
                        }
                        isDestroyed = true;

                        Cannon shooter = gameObject.GetComponent<Cannon>();

                        if (shooter != null)
                        {
                            shooter.triggerOff();
                            if (shooter.laserInstace != null)
                            {
                                shooter.laserInstace.gameObject.SetActive(false);
                            }
                        }

                        // Stopping coroutines here also ends any red flash in progress.
                        StopAllCoroutines();
                        if (onPartDestroyedEvent != null) onPartDestroyedEvent();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Called on overlap with bomb givess damge
    /// </summary>
    /// <param name="colObject"></param>
    public void onBombCollisionEffect(Collider colObject)
    {
        // Follows the same path as a bullet hit, but uses Constant.BOMB_DAMAGE and skips the
        // colour flash.
        if (isHead)
        {
            if (areClawsDestoryed())
            {
                isHead = false;
            }
            return;
        }

        if (hitAnimationPrefab != null)
        {
            Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
            GameObject effect = ObjectPool.Spawn(hitAnimationPrefab, colObject.transform.position).gameObject;
            effect.transform.Translate(new Vector3(0, 0, -0.5f));
        }

        CurrentHealth -= Constant.BOMB_DAMAGE;
        
        if (CurrentHealth <= 0 && isDestroyed == false)
        {
            if (deathAnimation != null)
            {
                tk2dSpriteAnimator effect = getDeathAnimation();
                effect.AnimationEventTriggered = HandleAnimationEvent;
                effect.PlayFrom(0);
            }
            isDestroyed = true;

            Cannon shooter = gameObject.GetComponent<Cannon>();

            if (shooter != null)
            {
                shooter.triggerOff();
                if (shooter.laserInstace != null)
                {
                    shooter.laserInstace.gameObject.SetActive(false);
                }
            }

            StopAllCoroutines();
            if (onPartDestroyedEvent != null) onPartDestroyedEvent();
        }
        

    }
    
    public bool areClawsDestoryed() {
        // Claw must be assigned. With no claw children this returns true.
        foreach (Transform claw in Claw.transform) {
            if (claw.gameObject.activeSelf) {
                return false;
            }
        }
        return true;
    }

    public tk2dSpriteAnimator getDeathAnimation() {
        return ObjectPool.Spawn(deathAnimation, gameObject.transform.position + blastOffset);
    }

    /// <summary>
    /// Reacts to tk2d frame events: "DisbleRenderOfParent" hides this part, and "AnimationEnded"
    /// hides the pooled effect. Any event also turns the part's Cannon off.
    /// </summary>
    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
        tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
        
        if (currentFrame.eventInfo.Equals("DisbleRenderOfParent"))
        {
            gameObject.SetActive(false);
        } else if (currentFrame.eventInfo.Equals("AnimationEnded")) {
			animator.gameObject.SetActive(false);
        }

        Cannon shooter = gameObject.GetComponent<Cannon>();

        if (shooter != null) {
            shooter.triggerOff();
        }

    }
    private Color clrOrig;
    void hitColorFlash(){
        // Restarting the flash stops the earlier one first, so two flashes never fight over the
        // colour.
        StopAllCoroutines ();
        StartCoroutine(colorRedFlash (GetComponent<tk2dSprite>()));
    }

    /// <summary>
    /// For about 0.1 s, t * 10 rises from 0 to 1 and pulls the colour toward red; t = 0.05 is
    /// halfway. Counting t back down then fades from red to clrOrig, and the last line restores it
    /// exactly.
    /// </summary>
    IEnumerator colorRedFlash(tk2dSprite spr){
        if (spr != null) {
            float t = 0;
            while (t<0.1f){
                spr.color = Color.Lerp (spr.color, Color.red, t*10);
                t+=Time.deltaTime;
                yield return null;
            }
            while (t>0){
                spr.color = Color.Lerp (clrOrig, Color.red, t*10);
                t-=Time.deltaTime;
                yield return null;
            }
            spr.color = clrOrig;
        }
    }

}
