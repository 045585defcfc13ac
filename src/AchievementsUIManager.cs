/*
 * Displays achievement and level-up popups. An achievement ID string is turned into an
 * ACHIEVEMENTS value, and that value's integer is the index into both the icon array and the
 * title/reward table, so the enum, the inspector's icon list and AchievementDetails must all keep
 * the same order. The level-up popup logs two analytics events, shows the level and a fixed
 * reward, and credits the gold when it is shown; the hide methods only deactivate their screens.
 */
using UnityEngine;

public class AchievementsUIManager : MonoBehaviour 
{
	private class Achievement
	{
		public string AchievementTitle{ get; set;}
		public int RewardAmount{ get; set;}
	}

	/// <summary>
	/// Gold given per level-up; the same constant is both shown on screen and added to the player's
	/// gold, so the two always agree.
	/// </summary>
	private const int LEVEL_UP_GOLD_REWARD = 2;

	/// <summary>
	/// Indexed by (int)ACHIEVEMENTS, so it needs at least 20 entries in enum order; a shorter array
	/// throws IndexOutOfRangeException in ShowAchievement.
	/// </summary>
	public GameObject[] AchievementIcons;
	public TextMesh AchievementTitle;
	public TextMesh RewardAmount; 
	public TextMesh LevelNumber;
	public TextMesh LevelRewardValue;
	public GameObject AchievementScreen;
	public GameObject LevelUpScreen;
	/// <summary>
	/// Entry i describes enum value i: ACHIEVEMENTS.ACE is 5, so index 5 gives "ACE" with reward 6.
	/// RewardAmount is only written into the popup text here, not credited.
	/// </summary>
	private Achievement[] AchievementDetails = {new Achievement(){AchievementTitle="FIRST BLOOD", RewardAmount=1},
													new Achievement(){AchievementTitle="NOVICE PILOT", RewardAmount=2},
													new Achievement(){AchievementTitle="UP & RISING PILOT", RewardAmount=3},
													new Achievement(){AchievementTitle="ROOKIE PILOT", RewardAmount=4},
													new Achievement(){AchievementTitle="VETERAN PILOT", RewardAmount=5},
													new Achievement(){AchievementTitle="ACE", RewardAmount=6},
													new Achievement(){AchievementTitle="LETHAL GUN", RewardAmount=7},
													new Achievement(){AchievementTitle="TOP GUN", RewardAmount=8},
													new Achievement(){AchievementTitle="FIRST CRASH", RewardAmount=9},
													new Achievement(){AchievementTitle="JUST STARTED", RewardAmount=10},
													new Achievement(){AchievementTitle="JOB WELL DONE", RewardAmount=11},
													new Achievement(){AchievementTitle="HALFWAY DONE", RewardAmount=12},
													new Achievement(){AchievementTitle="THREAT ELIMINATED", RewardAmount=13},
													new Achievement(){AchievementTitle="UPGRADE COMPLETE!", RewardAmount=14},
													new Achievement(){AchievementTitle="SUPER CHARGED", RewardAmount=15},
													new Achievement(){AchievementTitle="ROCKET LOVER", RewardAmount=16},
													new Achievement(){AchievementTitle="BOMB LOVER", RewardAmount=17},
													new Achievement(){AchievementTitle="GUN COLLECTOR", RewardAmount=18},
													new Achievement(){AchievementTitle="COPTER COLLECTOR", RewardAmount=19},
													new Achievement(){AchievementTitle="EXQUISITE COPTOR COLLECTOR", RewardAmount=20}};

	/// <summary>
	/// Declaration order sets the integer values 0 to 19 that are used as array indexes; inserting
	/// or reordering members shifts every icon and title.
	/// </summary>
	public enum ACHIEVEMENTS
	{
		FIRST_BLOOD,
		NOVICE_PILOT,
		UP_RISING_PILOT,
		ROOKIE_PILOT,
		VETERAN_PILOT,
		ACE,
		LETHAL_GUN,
		TOP_GUN,
		FIRST_CRASH,
		JUST_STARTED,
		JOB_WELL_DONE,
		HALFWAY_DONE,
		THREAT_ELIMINATED,
		UPGRADE_COMPLETE,
		SUPER_CHARGED,
		ROCKET_LOVER,
		BOMB_LOVER,
		GUN_COLLECTOR,
		COPTER_COLLECTOR,
		EXQUISITE_COPTOR_COLLECTOR
	};

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowAchievement(string achievementId)
	{
		//Show the achievement corresponding to the ID..
		ShowAchievement (AchievementIdToAchievementMapping (achievementId));
	}

	/// <summary>
	/// Compares with exact, case-sensitive string.Equals. A null ID throws NullReferenceException,
	/// and any ID matching none of the 19 branches, a misspelled one included, maps to
	/// EXQUISITE_COPTOR_COLLECTOR.
	/// </summary>
	public ACHIEVEMENTS AchievementIdToAchievementMapping(string achievementId) {
				if (achievementId.Equals ("ACHIEVEMENT_ID_FIRST_BLOOD")) {
						return ACHIEVEMENTS.FIRST_BLOOD;
				} else if (achievementId.Equals ("ACHIEVEMENT_ID_NOVICE_PILOT")) {
					return ACHIEVEMENTS.NOVICE_PILOT;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_UP_RISING_PILOT")) {
					return ACHIEVEMENTS.UP_RISING_PILOT;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_ROOKIE_PILOT")) {
					return ACHIEVEMENTS.ROOKIE_PILOT;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_VETERAN_PILOT")) {
					return ACHIEVEMENTS.VETERAN_PILOT;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_ACE")) {
					return ACHIEVEMENTS.ACE;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_LETHAL_GUN")) {
					return ACHIEVEMENTS.LETHAL_GUN;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_TOP_GUN")) {
					return ACHIEVEMENTS.TOP_GUN;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_FIRST_CRASH")) {
					return ACHIEVEMENTS.FIRST_CRASH;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_JUST_STARTED")) {
					return ACHIEVEMENTS.JUST_STARTED;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_JOB_WELL_DONE")) {
					return ACHIEVEMENTS.JOB_WELL_DONE;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_HALFWAY_DONE")) {
					return ACHIEVEMENTS.HALFWAY_DONE;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_THREAT_ELIMINATED")) {
					return ACHIEVEMENTS.THREAT_ELIMINATED;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_UPGRADE_COMPLETE")) {
					return ACHIEVEMENTS.UPGRADE_COMPLETE;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_SUPER_CHARGED")) {
					return ACHIEVEMENTS.SUPER_CHARGED;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_ROCKET_LOVER")) {
					return ACHIEVEMENTS.ROCKET_LOVER;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_BOMB_LOVER")) {
					return ACHIEVEMENTS.BOMB_LOVER;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_GUN_COLLECTOR")) {
					return ACHIEVEMENTS.GUN_COLLECTOR;
				}		else if(achievementId.Equals ("ACHIEVEMENT_ID_COPTER_COLLECTOR")) {
					return ACHIEVEMENTS.COPTER_COLLECTOR;
				}		
				return ACHIEVEMENTS.EXQUISITE_COPTOR_COLLECTOR;
			}

	/// <summary>
	/// Hides every icon, then shows this achievement's, so only its icon is visible.
	/// </summary>
	public void ShowAchievement(ACHIEVEMENTS achievement)
	{
		// The screen is activated first, and the icon loop then clears whichever icon a previous
		// call left on.
		AchievementScreen.SetActive(true);
		foreach(GameObject icon in AchievementIcons)
			icon.SetActive(false);
		AchievementIcons[(int)achievement].SetActive(true);
		// Title and reward come from the same index as the icon.
		AchievementTitle.text = AchievementDetails[(int) achievement].AchievementTitle;
		RewardAmount.text = AchievementDetails[(int)achievement].RewardAmount.ToString();
	}

	public void HideAchievement()
	{
		AchievementScreen.SetActive(false);
	}

	/// <summary>
	/// Each call credits LEVEL_UP_GOLD_REWARD, so two calls for one level-up pay twice; the gold is
	/// granted on display, not when the player acknowledges it.
	/// </summary>
	public void ShowLevelUp(int level)
	{
				// Appends "LevelUpDone" to both the tutorial flow and the main game flow before
				// the screen appears.
				GAEventLogger.AppendAndLogEvent (ref GAEventLogger.TutorialFlow, "LevelUpDone", "Splash");
				GAEventLogger.AppendAndLogEvent (ref GAEventLogger.MainGameFlow, "LevelUpDone");

		LevelUpScreen.SetActive (true);
				LevelNumber.text = level.ToString();
				LevelRewardValue.text = LEVEL_UP_GOLD_REWARD.ToString();
		PlayerPreferenceManager.AddGold (LEVEL_UP_GOLD_REWARD);
	}

	public void HideLevelUp()
	{
		LevelUpScreen.SetActive (false);
	}
}
