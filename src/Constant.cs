using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game-wide values and the running game's state shared between scenes.
/// </summary>
public static class Constant
{
	public enum PlayerPlane { Fighter, Interceptor, Bomber }
	public enum Sounds { MISSILEEXPLOSION, NEWHIGHSCORE, PLAYERHIT }
	public enum CurrentView { UPGRADES }
	public enum Upgrades { Health, Regeneration, FireSpeed }
	public enum BOOL_STATE { OFF, ON }

	/// <summary>
	/// Ids start at 1 and index SecondarySelectionHandler.WeaponsDetail at id - 1; the three special
	/// weapons are within 1..8.
	/// </summary>
	public enum Player_Secondary_Weapon_Type
	{
		RocketI = 1, Wingmen, SpleenvilleBlaster, LaserPallets, WarriorWeapon, TrackerGun, AlienTotem, DiamondShot,
		FlameThrower, LazerTracker, TwinLaser, GreenWave, LaserWall, LaserBurst, Lazer, Shield
	}

	public const int TOTAL_LEVELS = 12;
	public const int LEVEL_PER_EPISODE = 10;
	public const float GAME_TIMESCALE = 1f;
	public const string TAG_PLAYER = "Player";
	public const string APP_URL = "market://details?id=" + AdManager.PACKAGE_NAME;
	public const int FB_LIKE_CASH_REWARD = 500;
	public const int RATE_US_CASH_REWARD = 500;
	public const float BOMB_DAMAGE = 25f;
	public const float BOSS_STOPTIME = 5f;

	public static int CURRENT_LVL = 1;
	public static int CURRENT_EP = 1;
	public static int CURRENT_LVL_SURVIVAL = 1;
	public static int EnemyDeathCount;
	public static float BossHealth;
	public static bool isSurvival, IsSeaLevel, IsShowingPause, IS_CURRENTLY_PLAYING_TUTORIAL, IS_LEVEL_COMPLETE_SCREEN_ACTIVE;
	public static bool ShowLevelsOnMain, ShowStoreOnMain, showWeaponMenuInArsenal, playWithOneTimeChopperOffer;
	public static CurrentView selectedView;
	public static bool CachedHasBeenThroughGameplayTutorial = PlayerPreferenceManager.GetHasBeenThroughGamePlayTutorial();
	public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();

	// Enemy health factor by mission number (episode levels counted on), the last entry for the rest.
	static readonly float[] EnemyHealth = { 1f, 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f, 2.2f, 2.5f, 2.8f, 3.1f, 3.5f };
	static readonly int[] PlaneUnlockPrice = { 0, 3000, 6000 };

	public static void resumeGame ()
	{
		Time.timeScale = GAME_TIMESCALE;
		IsShowingPause = false;
	}

	public static SoundManagerScript getSoundManager ()
	{
		return GameObject.FindObjectOfType<SoundManagerScript>();
	}

	/// <summary>Angle in radians of target - self in the x-y plane.</summary>
	public static float getAngle (Vector3 target, Vector3 self)
	{
		return Mathf.Atan2(target.y - self.y, target.x - self.x);
	}

	/// <summary>Yielded from a coroutine, waits one frame.</summary>
	public static object _sync (MonoBehaviour mb)
	{
		return null;
	}

	public static float getEnemyHealth (int level)
	{
		return EnemyHealth[Mathf.Clamp(level, 1, EnemyHealth.Length) - 1];
	}

	public static int getPlaneUnlockPrice (PlayerPlane plane)
	{
		return PlaneUnlockPrice[(int)plane];
	}
}
