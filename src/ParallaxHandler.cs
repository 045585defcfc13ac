/*
 * Scrolls a background by shifting its material's main texture offset vertically each frame and
 * wrapping it into 0..1. Start scales SPEED and launches the startMovement loop. stopParallax
 * either lets the speed decay and halts after Constant.BOSS_STOPTIME, or, with
 * StopBGAtOrigonalOffset, waits until the offset is near a wrap point and then runs ShowBossBG.
 * SpeedUpParallex and SpeedDownParallex are coroutines that callers start to change SPEED over
 * time.
 */
using UnityEngine;
public class ParallaxHandler : MonoBehaviour {

	#region PUBLIC_VARS

	public float SPEED = 0.05185f;
	public bool isStar;
	public bool isCustomSpeed;
    private float yOffset;
    private bool isStopping;
    private bool isSpeedUp;
    private float speedUpTimeDeltaLimit=15f;

    public EnvironmentControllerScript enviromentController;

    public Vector2 textureOffset;

    public bool StopBGAtOrigonalOffset;
    public bool isSeprateBossBG=false;

    public Vector3 positionBulletContainer;
    public Vector3 positionEnemySpawner;
    public Vector3 positionSourceContainer;

	#endregion


	#region PUBLIC_FUNCTIONS


	// Use this for initialization
	void Start () 
	{
		// isStar halves SPEED and isCustomSpeed quarters it, so with both flags the default
		// 0.05185 becomes about 0.0065.
		SPEED = isStar ? SPEED * 50 * 0.01f : SPEED;
		SPEED = isCustomSpeed ? SPEED * 25 * 0.01f : SPEED;
        StartCoroutine(startMovement());
		
	}

    public void stopParallax()
    {
		isStopping = true;
		if (!StopBGAtOrigonalOffset) {
						Invoke ("stopMovement", Constant.BOSS_STOPTIME);
				}
        

    }

    /// <summary>
    /// StopAllCoroutines ends startMovement along with any running speed-up or speed-down coroutine
    /// on this object.
    /// </summary>
    public void stopMovement() 
	{
		SPEED = 0;
		StopAllCoroutines ();
		
	}


	#endregion


	#region PRIVATE_FUNCTIONS


	private System.Collections.IEnumerator startMovement()
	{
		while(true)
        {
			yield return new WaitForEndOfFrame();

            if (isStopping)
            {
                if (StopBGAtOrigonalOffset)
                {
                    // Within 0.02 of 0 or 1 the texture is almost back at its initial offset of 0,
                    // so scrolling halts there.
                    if (textureOffset.y > 0.98 || textureOffset.y < 0.02)
                    {
                        stopMovement();

                        // Started after stopMovement so StopAllCoroutines does not cancel it; the
                        // current loop still finishes this pass and stops at its next yield.
                        StartCoroutine(ShowBossBG());
                    }
                }
                else
                {
                    // Without the offset check, speed shrinks by 1% per pass until the Invoke from
                    // stopParallax calls stopMovement.
                    SPEED *= 0.99f;
                }
            }
            // Positive SPEED lowers the offset and negative SPEED, as set by the speed-up
            // coroutines, raises it; the wrap below keeps it inside 0..1.
            yOffset = yOffset - SPEED * Time.deltaTime;

			if (yOffset > 1.0f) {
				yOffset = yOffset - 1.0f;
			} else if (yOffset < 0.0f) {
				yOffset = yOffset + 1.0f;
			}
			
			gameObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.0f, yOffset)); 
            
			// Read back so the stop check above sees the offset actually applied.
			textureOffset = gameObject.renderer.material.GetTextureOffset ("_MainTex");
			yield return Constant._sync (this);
		}
	}

    public System.Collections.IEnumerator ShowBossBG()
    {
        if (isSeprateBossBG)
        {

            // World positions of the three children are saved before the parent moves and written
            // back afterwards. They travel with the parent during the 5 second, 1500 unit drop,
            // then return to their original spots.
            GameObject temp = transform.FindChild("BulletContainer").gameObject;

            positionBulletContainer = new Vector3(temp.transform.position.x, temp.transform.position.y, temp.transform.position.z);

            temp = transform.FindChild("EnemySpawner").gameObject;
            positionEnemySpawner = new Vector3(temp.transform.position.x, temp.transform.position.y, temp.transform.position.z);

            temp = transform.FindChild("SourceContainer").gameObject;
            positionSourceContainer = new Vector3(temp.transform.position.x, temp.transform.position.y, temp.transform.position.z);


            iTween.MoveTo(gameObject, new Vector3(transform.position.x, transform.position.y - 1500, transform.position.z), 5f);
            yield return new WaitForSeconds(5f);


            transform.FindChild("BulletContainer").position = positionBulletContainer;
            transform.FindChild("EnemySpawner").position = positionEnemySpawner;
            transform.FindChild("SourceContainer").position = positionSourceContainer;
       }
    }


    public System.Collections.IEnumerator SpeedUpParallex(float speedUpX)
    {
        // speedDelta splits the gap to -0.375 into 20 steps of 0.25 s. From 0.05185 each step is
        // about -0.0213, so the limit is reached in about 5 s. The outer loop runs 16 times (i
        // from 0 to 15), and after the first pass SPEED already sits at -0.375, so each later pass
        // just waits 1 s.
        float speedLimit = -0.375f;
        float speedDelta = (speedLimit - SPEED) / 20;

        for (int i = 0; i <= speedUpTimeDeltaLimit; i++)
        {
            while (SPEED > speedLimit)
            {
                SPEED += speedDelta;
                yield return new WaitForSeconds(0.25f);
            }
            // Snaps to the exact limit, since the last step can overshoot it.
            SPEED = -0.375f;
            yield return new WaitForSeconds(1f);
        }

        // The slowdown starts only if the object is still active, and it receives speedUpX as its
        // step count.
        if (gameObject.activeSelf)
        {
            StartCoroutine(SpeedDownParallex(speedUpX));
        }
    }

    public System.Collections.IEnumerator SpeedDownParallex(float speedDownX)
    {
        // Subtracting -0.125 raises SPEED by 0.125 each second. The loop runs while i < speedDownX
        // - 1, so speedDownX = 3 gives two steps, from -0.375 to -0.125, before SPEED is fixed at
        // -0.125.
        float SpeedDownDelta = -0.125f;
        for (int i = 0; i < speedDownX - 1f; i++)
        {
            SPEED -= SpeedDownDelta;
            yield return new WaitForSeconds(1f);

        }

        SPEED = -0.125f;

    }

	#endregion

}
