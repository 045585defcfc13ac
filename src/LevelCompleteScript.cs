/*
 * Drives the end-of-level screen for both wins and losses. setValues records the result. On a loss
 * it opens a continue offer with a ten-second real-time countdown, which Update ticks down.
 * Pressing continue pauses the countdown, and the purchase events subscribed in OnEnable either
 * revive the player or restart the clock. When the screen counter is a multiple of three outside
 * survival mode, the usual buttons give way to rate-us and like buttons. Most navigation handlers
 * show an interstitial, resume the game and load a scene after a short delay behind the BGWait
 * overlay.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Script for displaying the win or lose message and display
/// the three star if necessary.
/// </summary>
public class LevelCompleteScript : MonoBehaviour
{
    /// <summary>
    /// Divisor for the screen counter: counter values 3, 6 and 9 bring up the rate-us content,
    /// while 4 or 5 do not.
    /// </summary>
    public const int ShowRateUsScreenMod = 3;

    /// <summary>
    /// Seconds the continue offer stays open. It is measured against Time.realtimeSinceStartup, so
    /// it keeps counting even while Time.timeScale is 0.
    /// </summary>
    private const float MAX_TIMER_TIME = 10f ;

    //Level Complete or Level Fail Objects
    public GameObject WinTextPanel,
                FailText,
                StarsPanel;
    public bool isWon = false;

    //Continue Sub Screen
    public GameObject CompleteDialog,
                    ContinueDialog;
    public TextMesh TimerText;
    /// <summary>
    /// Absolute real-time deadline for the continue offer, not a duration.
    /// </summary>
    private float maxTimer;
    private bool isStarted = false;

    // Facebook Prefabs
    public GameObject FaceBookButton, FaceBookInviteButton, LeaderboardPanel;
    public GameObject[] LeaderboardPanelRecords;
    public GameObject stroyLinePanel;

    public GameObject discountedPlaneOffer;

    /// <summary>
    /// Seconds remaining, refreshed every frame so that a failed purchase can rebuild the deadline
    /// from it.
    /// </summary>
    private float timeLeft;
    /// <summary>
    /// Set while a continue purchase is in progress, which freezes the countdown in Update.
    /// </summary>
    private bool timerPaused;

    public int Score = 200;
    public int SScore = 200;
    public int BestScore = 200;
    public int Stars = 2;
    public int BossScore = 200;
    public int PlayerHealth = 2;
    public float ScoreToCoinsMod = 0.015f;
    public float CoinsToCashMod = 0.17f;


    public GameObject rateUSPrefab;
    // Use this for initialization
    void Start()
    {
        // The counter only moves outside the tutorial, so tutorial screens never count toward the
        // rate-us cycle.
        if (Constant.IS_CURRENTLY_PLAYING_TUTORIAL)
        {
            // dont show anything in tutorial mode
        }
        else
            PreferenceManager.incrementLevelCompleteScreenCounter();
    }

    /// <summary>
    /// Sets the jump-to-level-screen preference and loads Menus immediately, without the BGWait
    /// overlay or delay used by the handlers below.
    /// </summary>
    public void OnGotoLevels()
    {
        // show ad before switching to MenuScene
        AdManager.ShowAdmobInterstitial();

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "GotoLevel", "Splash");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "GotoLevel");
        Constant.resumeGame();
        PreferenceManager.SetJumpToLevelScreen(true);
        Application.LoadLevel("Menus");
    }

    /// <summary>
    /// Fills all ten records with fixed text. For each record it clones the sprite into the same
    /// parent and hides the original. It then sets the scroll limit the same way
    /// LeaderBoardDataLoaded does.
    /// </summary>
    private void testLeaderboardpanel()
    {
        FaceBookButton.SetActive(false);
        LeaderboardPanel.SetActive(true);

        int loopCounter = 10;

        for (int i = 0; i < loopCounter; i++)
        {
            if (i < 10)
            {
                GameObject panelRecord = LeaderboardPanelRecords[i];
                panelRecord.SetActive(true);
                panelRecord.transform.FindChild("Name").gameObject.GetComponent<TextMesh>().text = "Test";
                panelRecord.transform.FindChild("Score").gameObject.GetComponent<TextMesh>().text = "1234";
                tk2dSprite sprite = panelRecord.transform.FindChild("Sprite").gameObject.GetComponent<tk2dSprite>();

                Bounds bounds = sprite.GetBounds();
                float width = bounds.size.x;
                float height = bounds.size.y;
                GameObject pic = (GameObject)Instantiate(sprite.gameObject);
                pic.transform.parent = sprite.transform.parent;
                pic.transform.position = sprite.transform.position;
                sprite.gameObject.SetActive(false);
                // break of the loop when we get 10 records to show 
                // Showing records in the current scene as restricting at par with the other canavs
            }
            else
            {
                break;
            }
        }

        // With 10 records, minLimit = -130 * (10 - 3) = -910; three or fewer records leave the
        // limit unchanged.
        if (loopCounter > 3)
            LeaderboardPanel.GetComponent<LeaderboardPanelScroller>().minLimit = -130 * (loopCounter - 3);
    }

    /// <summary>
    /// Stores the result first, because loadContentView and SkipRateUsBtnPressed read isWon to
    /// decide which button set to show.
    /// </summary>
    public void setValues(bool pIsWon, int pStars, int pScore, int pBossSCore, int pHealth)
    {
        isWon = pIsWon;
        Score = pScore;
        Stars = pStars;
        BossScore = pBossSCore;
        PlayerHealth = pHealth;
        // A loss offers the continue purchase and starts its countdown.
        if (!isWon)
        {
            ContinueDialog.SetActive(true);
            // For example, if this is called at real time 120 s, the offer expires at 130 s.
            maxTimer = Time.realtimeSinceStartup + MAX_TIMER_TIME;
            isStarted = true;
        }

        loadContentView();
    }

    public void loadContentView()
    {
        // Survival mode never swaps in the rate-us buttons; the counter here is the one Start
        // increments.
        if (!Constant.isSurvival && PreferenceManager.GetLevelCompleteScreenCounter() % ShowRateUsScreenMod == 0)
        {
            // The rate-us set is shown while either reward is still unclaimed, and a reward
            // already claimed has its button greyed out and disabled below.
            if (!PreferenceManager.GetHasRatedUs() || !PreferenceManager.GetHasLikedFB())
            {
                transform.FindChild("ButtonsLevelFail").gameObject.SetActive(false);
                transform.FindChild("ButtonsLevelComplete").gameObject.SetActive(false);
                transform.FindChild("ButtonsRateUs").gameObject.SetActive(true);

                if (PreferenceManager.GetHasRatedUs())
                {
                    transform.FindChild("ButtonsRateUs").FindChild("BtnRateUs").GetComponent<tk2dSprite>().color = new Color(108 / 255F, 108 / 255F, 108 / 255F, 255F);
                    transform.FindChild("ButtonsRateUs").FindChild("BtnRateUs").GetComponent<tk2dButton>().enabled = false;
                }
                if (PreferenceManager.GetHasLikedFB())
                {
                    transform.FindChild("ButtonsRateUs").FindChild("BtnFacebook").GetComponent<tk2dSprite>().color = new Color(108 / 255F, 108 / 255F, 108 / 255F, 255F);
                    transform.FindChild("ButtonsRateUs").FindChild("BtnFacebook").GetComponent<tk2dButton>().enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// While the continue offer runs on a loss and is not paused, each frame recomputes the seconds
    /// left and shows them rounded. At the deadline it closes the dialog and stops the timer.
    /// Escape closes the continue dialog if it is open; otherwise it leaves for the main menu.
    /// </summary>
    void Update()
    {
        if (!isWon && isStarted && !timerPaused)
        {
            // Returning here also skips the Escape check for this one frame.
            if (Time.realtimeSinceStartup >= maxTimer)
            {
                ContinueDialog.SetActive(false);
                isStarted = false;
                return;
            }

            if (!timerPaused)
            {
                timeLeft = maxTimer - Time.realtimeSinceStartup;
            }

            // Mathf.Round turns the float into whole seconds; for example, 7.4 s left shows 7.
            TimerText.text = Mathf.Round(timeLeft) + "";
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ContinueDialog.activeSelf)
                ContinueDialog.SetActive(false);
            else
                onMainMenuPressed();
        }
    }

    //###### Level Complete Handlers ########

    public void onNextPressed()
    {
        // show ad before switching to MenuScene
        AdManager.ShowAdmobInterstitial();

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "NextButton", "Splash");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "NextButton");
        // The counter advances before the scene loads, so CURRENT_LVL already holds the next level
        // when Menus starts.
        Constant.CURRENT_LVL++;
        Time.timeScale = Constant.GAME_TIMESCALE;
        Constant.resumeGame();
        Application.LoadLevel("menus");
    }

    public void onRetryPressed()
    {
        // When fuel is short, it warns and returns without spending fuel or loading anything;
        // otherwise fuel is spent before the ad and the reload.
        if (!FuelManager.HasEnoughFuelToPlay())
        {
            FindObjectOfType<UIManager>().ShowEnergyWarning();
            return;
        }

        FuelManager.UseFuel();

        // show ad before switching to MenuScene
        AdManager.ShowAdmobInterstitial();

        transform.FindChild("BGWait").gameObject.SetActive(true);
        // Resets the survival-level, enemy-death and boss-health counters so the replay starts
        // from zero.
        Constant.CURRENT_LVL_SURVIVAL = 1;
        Constant.EnemyDeathCount = 0;
        Constant.BossHealth = 0f;


        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "Replay", "Splash");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Replay");
        Constant.resumeGame();

        // Invoke counts scaled time, so the time scale must be non-zero here for LoadEpisode to
        // run after 1 s.
        Time.timeScale = Constant.GAME_TIMESCALE;
        Invoke("LoadEpisode", 1f);
    }

    /// <summary>
    /// Coroutine form of the same one-second wait before LoadEpisode.
    /// </summary>
    IEnumerator delayedLoad()
    {
        yield return new WaitForSeconds(1f);
        LoadEpisode();
    }

    public void LoadEpisode()
    {
        Application.LoadLevel("IntermediateScene");
    }

    /// <summary>
    /// Advances the level and wraps back to 1 past the last level of an episode. For example, if
    /// LEVEL_PER_EPISODE is 10, level 10 becomes 11 and then 1.
    /// </summary>
    public void onNextMissionPressed()
    {
        Constant.CURRENT_LVL++;
        if (Constant.CURRENT_LVL > Constant.LEVEL_PER_EPISODE)
        {
            Constant.CURRENT_LVL = 1;
        }
        // show ad before switching to MenuScene
        AdManager.ShowAdmobInterstitial();
        transform.FindChild("BGWait").gameObject.SetActive(true);
        // Revives the player and resumes play, then sets ShowLevelsOnMain and selectedView before
        // the delayed load of Menus.
        transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
        Constant.resumeGame();
        Constant.ShowLevelsOnMain = true;

        Constant.selectedView = Constant.CurrentView.UPGRADES;

        Invoke("loadLevel", 2f);
    }

    /// <summary>
    /// Also reached from Escape in Update whenever the continue dialog is not showing.
    /// </summary>
    public void onMainMenuPressed()
    {
        // show ad before switching to MenuScene
        AdManager.ShowAdmobInterstitial();

        transform.FindChild("BGWait").gameObject.SetActive(true);
        Constant.resumeGame();
        Invoke("loadLevel", 2f);
    }

    public void onStorePressed()
    {
        // show ad before switching to MenuScene
        AdManager.ShowAdmobInterstitial();

        Constant.showWeaponMenuInArsenal = true;
        transform.FindChild("BGWait").gameObject.SetActive(true);
        transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
        Constant.resumeGame();

        Invoke("loadLevelArsenal", 2f);
    }

    /// <summary>
    /// Same as onMainMenuPressed but without the interstitial.
    /// </summary>
    public void onMainMenuPressedTutorialJump()
    {
        transform.FindChild("BGWait").gameObject.SetActive(true);
        Constant.resumeGame();
        Invoke("loadLevel", 2f);
    }

    private void loadLevelArsenal()
    {
        Application.LoadLevel(GameData.Scene.Arsenal);
    }

    //Load Level Function.
    private void loadLevel()
    {
        Application.LoadLevel("Menus");
    }
    //End of the function LoadLevel.

    // Relife user's so that they can play agian.
    public void relifeUnit()
    {
        transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
    }//End of function relifeUnit.

    //###### Complete Upsell Handlers ########

    public void FaceBookLikeBtnPressed()
    {
        // The cash reward is granted at most once, because the liked flag is set right after the
        // first grant, while the page opens on every press.
        AdManager.ShowAdmobInterstitial();
        // give the user cash rewards on liking our fb page 
        if (!PreferenceManager.GetHasLikedFB())
        {
            PreferenceManager.addCash(Constant.FB_LIKE_CASH_REWARD);
            PreferenceManager.SetHasLikedFB();
        }


        Application.OpenURL("https://www.facebook.com/examplestudio");

    }

    /// <summary>
    /// Same one-time pattern as the like button: cash and the rated flag on the first press only,
    /// with APP_URL opened on every press.
    /// </summary>
    public void RateUsButtonPressed()
    {
        // give the user some cash rewards and make the app rated from this single user 
        if (!PreferenceManager.GetHasRatedUs())
        {
            PreferenceManager.addCash(Constant.RATE_US_CASH_REWARD);
            PreferenceManager.SetHasRatedUs();
        }

        Application.OpenURL(Constant.APP_URL);

    }

    /// <summary>
    /// Restores the button set matching the result that setValues stored.
    /// </summary>
    public void SkipRateUsBtnPressed()
    {
        transform.FindChild("ButtonsRateUs").gameObject.SetActive(false);
        if (!isWon)
        {
            transform.FindChild("ButtonsLevelFail").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("ButtonsLevelComplete").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Pausing stops Update from touching timeLeft, so it keeps the seconds left at the moment of
    /// the press for purchaseFailedEvent to use.
    /// </summary>
    public void onContinuePressed()
    {
        timerPaused = true;
        InAppHandler.Purchase_Continue();
    }

    /// <summary>
    /// Runs on InAppHandler.ContinuePurchased while this screen is enabled. It closes the offer,
    /// revives the player, resumes play, recycles this screen through the object pool and clears
    /// the parent's isLevelCompleteFailShown flag.
    /// </summary>
    private void continuePurchased()
    {
        // once user purchased then close the popup 
        ContinueDialog.SetActive(false);
        transform.parent.gameObject.GetComponent<PlayerControlScript>().Relife();
        Constant.resumeGame();

        ObjectPoolExtensions.Recycle<LevelCompleteScript>(this);
        print("Continue purchased");
        transform.parent.GetComponent<PlayerControlScript>().isLevelCompleteFailShown = false;
    }

    public void OnCloseButtonPressed()
    {
        ContinueDialog.SetActive(false);
    }

    /// <summary>
    /// Only for an episode not yet recorded as completed, it passes 3 to SetUpgradeBought for the
    /// selected plane. Episodes 2 and 4 both give Regeneration, any other number gives nothing, and
    /// the episode is not marked completed here.
    /// </summary>
    public void UpgradeAttributesOnEpisodeComplete(int epNumber)
    {
        if (!PreferenceManager.getEpisodeCompleted(epNumber))
        {
            switch (epNumber)
            {
                case 1:
                    PreferenceManager.SetUpgradeBought(PreferenceManager.getSelectedPlane(), Constant.Upgrades.Health, 3);
                    break;
                case 2:
                    PreferenceManager.SetUpgradeBought(PreferenceManager.getSelectedPlane(), Constant.Upgrades.Regeneration, 3);
                    break;
                case 3:
                    PreferenceManager.SetUpgradeBought(PreferenceManager.getSelectedPlane(), Constant.Upgrades.FireSpeed, 3);
                    break;
                case 4:
                    PreferenceManager.SetUpgradeBought(PreferenceManager.getSelectedPlane(), Constant.Upgrades.Regeneration, 3);
                    break;
            }
        }
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handlers attached only while
        // this screen is active.
        InAppHandler.ContinuePurchased += continuePurchased;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

        // Rate-us prefab visibility depends on the counter alone, without the survival check that
        // loadContentView applies.
        Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE = true;
        if (PreferenceManager.GetLevelCompleteScreenCounter() % ShowRateUsScreenMod == 0)
        {
            if (rateUSPrefab != null)
            {
                rateUSPrefab.SetActive(true);
            }
        }
        else
        {
            if (rateUSPrefab != null)
            {
                rateUSPrefab.SetActive(false);
            }

        }
    }

    private void OnDisable()
    {
        InAppHandler.ContinuePurchased -= continuePurchased;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE = false;
    }

    private void newHighScore()
    {
        Constant.getSoundManager().playSound(Constant.Sounds.NEWHIGHSCORE);
    }

    /// <summary>
    /// Rebuilds the deadline from the saved seconds left: for example, 6.2 s left and a failure at
    /// real time 200 give a new deadline of 206.2, so time spent in the purchase flow isn't
    /// charged.
    /// </summary>
    private void purchaseFailedEvent(string error)
    {
        maxTimer = Time.realtimeSinceStartup + timeLeft;
        timerPaused = false;
    }

    /// <summary>
    /// Swaps the login button for the invite button.
    /// </summary>
    private void LoginSuccess()
    {
        Debug.Log(" *** GameFacebook >> LoginSuccess *** ");
        FaceBookButton.SetActive(false);
        FaceBookInviteButton.SetActive(true);
    }

    /// <summary>
    /// With fewer than two entries, only the invite button shows. Otherwise up to ten records get a
    /// first name, a score and a sprite built from the picture in place of the record's own sprite.
    /// names and scores are read at the same index as pics, so they need at least as many items.
    /// </summary>
    private void LeaderBoardDataLoaded(List<Texture2D> pics, List<string> names, List<double> scores)
    {
        LeaderboardPanel.SetActive(true);
        if (pics.Count < 2)
        {
            FaceBookInviteButton.SetActive(true);
        }
        else
        {
            FaceBookInviteButton.SetActive(false);
            int i;

            for (i = 0; i < pics.Count; i++)
            {
                // Showing first 10 results.
                if (i < 10)
                {
                    GameObject panelRecord = LeaderboardPanelRecords[i];
                    panelRecord.SetActive(true);
                    print("Name: " + names[i] + "   Score: " + scores[i]);

                    // Keeps only the text before the first space, so "first last" becomes "first".
                    if (names[i].Contains(" "))
                        names[i] = names[i].Split(' ')[0];

                    panelRecord.transform.FindChild("Name").gameObject.GetComponent<TextMesh>().text = names[i];
                    panelRecord.transform.FindChild("Score").gameObject.GetComponent<TextMesh>().text = scores[i] + "";
                    tk2dSprite sprite = panelRecord.transform.FindChild("Sprite").gameObject.GetComponent<tk2dSprite>();

                    Bounds bounds = sprite.GetBounds();
                    float width = bounds.size.x;
                    float height = bounds.size.y;
                    GameObject pic = tk2dSprite.CreateFromTexture(pics[i], tk2dSpriteCollectionSize.PixelsPerMeter(1), new Rect(0, 0, pics[i].width, pics[i].height), Vector2.zero);
                    pic.transform.position = sprite.transform.position;
                    Bounds picBounds = pic.GetComponent<tk2dSprite>().GetBounds();
                    pic.transform.parent = sprite.transform.parent;
                    Debug.Log(" *** GameFacebook >> scale *** " + pic.transform.localScale);
                    Debug.Log(" *** GameFacebook >> orig *** " + width + "," + height);
                    Debug.Log(" *** GameFacebook >> new *** " + picBounds.size.x + "," + picBounds.size.y);

                    sprite.gameObject.SetActive(false);
                    // break of the loop when we get 10 records to show 
                    // Showing records in the current scene as restricting at par with the other canavs

                }
                else
                {
                    break;
                }
            }
            // i ends as the number of records shown: pics.Count, or 10 if the loop broke there.
            int loopCounter = i;
            if (loopCounter > 3)
                LeaderboardPanel.GetComponent<LeaderboardPanelScroller>().minLimit = -130 * (loopCounter - 3);
        }
    }
}
