/*
 * Keeps saved game state in PlayerPrefs. Cash, the current level and the rocket choice go straight
 * through to PlayerPreferenceManager. Mission progress, the rate-us counter, and plane, upgrade
 * and weapon purchases are read and written here under Keys names, each getter with its own
 * default for an unset key. Booleans use PlayerPreferenceManager.GetBool and SetBool, so they
 * share its storage format.
 */
using UnityEngine;
using System;
using Keys = PlayerPreferenceManager.Keys;

/// <summary>
/// Mission, rating and 2D-level saves. Cash, the player level and the rocket choice are
/// PlayerPreferenceManager's, read here through it.
/// </summary>
public static class PreferenceManager
{
	public static int GetCash ()
	{
		return PlayerPreferenceManager.GetCash();
	}

	public static void addCash (int amount)
	{
		PlayerPreferenceManager.AddCash(amount);
	}

	public static int GetCurrentLevelNumber ()
	{
		return PlayerPreferenceManager.GetCurrentLevel();
	}

	public static int GetRocketSelected ()
	{
		return (int)PlayerPreferenceManager.GetSelectedRocket();
	}

	public static int GetCannonSelected ()
	{
		return PlayerPrefs.GetInt(Keys.CannonSelected, 0);
	}

	public static void SetCannonSelected (int cannon)
	{
		PlayerPrefs.SetInt(Keys.CannonSelected, cannon);
	}

	// Highest unlocked mission.
	public static int GetLevel ()
	{
		// Defaults to 1, so a fresh save has the first mission unlocked.
		return PlayerPrefs.GetInt(Keys.MissionLevel, 1);
	}

	public static void SetLevel (int level)
	{
		PlayerPrefs.SetInt(Keys.MissionLevel, level);
	}

	public static bool getEpisodeCompleted (int ep)
	{
		// True once the unlocked mission lies past the episode's last one; if LEVEL_PER_EPISODE
		// were 10, episode 2 would count as done from mission 21.
		return GetLevel() > ep * Constant.LEVEL_PER_EPISODE;
	}

	public static int GetLevelCompleteScreenCounter ()
	{
		return PlayerPrefs.GetInt(Keys.LevelCompleteCounter, 0);
	}

	public static void incrementLevelCompleteScreenCounter ()
	{
		PlayerPrefs.SetInt(Keys.LevelCompleteCounter, GetLevelCompleteScreenCounter() + 1);
	}

	public static void PostPonRateUs ()
	{
		// Restarts the count at 0 instead of deleting the key.
		PlayerPrefs.SetInt(Keys.LevelCompleteCounter, 0);
	}

	public static bool GetJumpToLevelScreen ()
	{
		return PlayerPreferenceManager.GetBool(Keys.JumpToLevelScreen, false);
	}

	public static void SetJumpToLevelScreen (bool v)
	{
		PlayerPreferenceManager.SetBool(Keys.JumpToLevelScreen, v);
	}

	public static bool GetHasRatedUs ()
	{
		return PlayerPreferenceManager.GetBool(Keys.RatedUs, false);
	}

	public static void SetHasRatedUs ()
	{
		PlayerPreferenceManager.SetBool(Keys.RatedUs, true);
	}

	public static bool GetHasLikedFB ()
	{
		return PlayerPreferenceManager.GetBool(Keys.LikedFB, false);
	}

	public static void SetHasLikedFB ()
	{
		PlayerPreferenceManager.SetBool(Keys.LikedFB, true);
	}

	public static Constant.PlayerPlane getSelectedPlane ()
	{
		return (Constant.PlayerPlane)PlayerPrefs.GetInt(Keys.SelectedPlane, 0);
	}

	public static void setPlaneUnlockStatus (Constant.PlayerPlane plane)
	{
		// String plus enum appends the member's name, so each plane gets its own key; renaming a
		// member loses its saved flag.
		PlayerPreferenceManager.SetBool(Keys.PlaneUnlocked + plane, true);
	}

	public static void SetUpgradeBought (Constant.PlayerPlane plane, Constant.Upgrades upgrade, int level)
	{
		// The key is Keys.Upgrade followed by both enum names with no separator.
		PlayerPrefs.SetInt(Keys.Upgrade + plane + upgrade, level);
	}

	public static int GetWeaponBought (Constant.Player_Secondary_Weapon_Type w)
	{
		return PlayerPrefs.GetInt(Keys.WeaponBought + w, 0);
	}

	public static void SetWeaponBought (Constant.Player_Secondary_Weapon_Type w, int v)
	{
		PlayerPrefs.SetInt(Keys.WeaponBought + w, v);
	}

	public static void SetSelectedWeapon (int w)
	{
		PlayerPrefs.SetInt(Keys.SelectedWeapon, w);
	}

	// The promo end is stored as ticks; with none stored it lies in the past.
	public static DateTime getPromoTimer ()
	{
		long ticks;
		// A missing or non-numeric value fails TryParse, and MinValue then compares as long past.
		return long.TryParse(PlayerPrefs.GetString(Keys.PromoTimer, ""), out ticks) ? new DateTime(ticks) : DateTime.MinValue;
	}

	public static void setPromoTimer (DateTime d)
	{
		// Only Ticks is saved, so the value comes back with DateTimeKind.Unspecified.
		PlayerPrefs.SetString(Keys.PromoTimer, d.Ticks.ToString());
	}
}
