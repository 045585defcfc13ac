/*
 * Keeps the player's saved progress in PlayerPrefs with one key per value. Bools are stored as 1
 * or 0, and counters are changed by reading, adding and writing back. Per-item keys join a Keys
 * prefix with an enum name or an index, so renaming an enum member loses the value saved under the
 * old name. Each getter supplies its own default until something has been written.
 */
using UnityEngine;

/// <summary>
/// The player's saved state over PlayerPrefs. Every key of both preference managers is in Keys.
/// </summary>
public static class PlayerPreferenceManager
{
	internal static class Keys
	{
		/// <summary>
		/// Bare prefixes such as HeliBought, WorkshopBought, WorkshopLevel, Slot and OneTimeOffer
		/// are never used alone. They are followed by an enum's name and sometimes an index, which
		/// gives one key per item.
		/// </summary>
		public const string Cash = "Cash", Gold = "Gold", GamePlayTutorial = "GamePlayTutorial",
			WorkshopTutorial = "WorkshopTutorial", CompleteTutorial = "CompleteTutorial", RemovedAds = "RemovedAds",
			FirstLaunch = "FirstLaunch", GodMode = "GodMode", Music = "Music", Sound = "Sound",
			Notification = "Notification", EnemiesKilled = "EnemiesKilled", TotalXP = "TotalXP",
			PlayerLevel = "PlayerLevel", CurrentXP = "CurrentXP", HeliBought = "HeliBought",
			SelectedHeli = "SelectedHeli", SelectedRocket = "SelectedRocket", SelectedBomb = "SelectedBomb",
			WorkshopBought = "WorkshopBought", WorkshopLevel = "WorkshopLevel", Slot = "Slot",
			OneTimeOffer = "OneTimeOffer", ChopperOfferTried = "ChopperOfferTried",
			MissionLevel = "MissionLevel", CannonSelected = "CannonSelected", LevelCompleteCounter = "LevelCompleteCounter",
			JumpToLevelScreen = "JumpToLevelScreen", RatedUs = "RatedUs", LikedFB = "LikedFB",
			SelectedPlane = "SelectedPlane", PlaneUnlocked = "PlaneUnlocked", Upgrade = "Upgrade",
			WeaponBought = "WeaponBought", SelectedWeapon = "SelectedWeapon", PromoTimer = "PromoTimer";
	}

	/// <summary>XP needed to go from a player level to the next.</summary>
	public const int XP_PER_LEVEL = 100;

	internal static bool GetBool (string key, bool byDefault)
	{
		// Only a stored 1 reads as true and any other stored number reads as false. A missing key
		// gives the default.
		return PlayerPrefs.GetInt(key, byDefault ? 1 : 0) == 1;
	}

	internal static void SetBool (string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	static void Add (string key, int amount)
	{
		// A missing key counts as 0, so the first Add stores the amount itself. Negative amounts
		// subtract from the total.
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + amount);
	}

	static Constant.BOOL_STATE Toggle (string key)
	{
		// Both reads default to true, so the first toggle of an unset key stores 0 and returns
		// OFF.
		SetBool(key, !GetBool(key, true));
		// The result is read back from PlayerPrefs, so it always matches what was stored.
		return GetBool(key, true) ? Constant.BOOL_STATE.ON : Constant.BOOL_STATE.OFF;
	}

	public static int GetCash ()
	{
		// Cash and gold start at 0 and change only through Add, which keeps a running total.
		return PlayerPrefs.GetInt(Keys.Cash, 0);
	}

	public static void AddCash (int amount)
	{
		Add(Keys.Cash, amount);
	}

	public static int GetGold ()
	{
		return PlayerPrefs.GetInt(Keys.Gold, 0);
	}

	public static void AddGold (int amount)
	{
		Add(Keys.Gold, amount);
	}

	public static bool GetHasBeenThroughGamePlayTutorial ()
	{
		// Tutorial flags read false until they are set, so a fresh install counts as having done
		// no tutorial.
		return GetBool(Keys.GamePlayTutorial, false);
	}

	public static void SetHasBeenThroughGamePlayTutorial (bool v)
	{
		SetBool(Keys.GamePlayTutorial, v);
	}

	public static bool GetHasBeenThroughWorkshopTutorial ()
	{
		return GetBool(Keys.WorkshopTutorial, false);
	}

	public static void SetHasBeenThroughWorkshopTutorial (bool v)
	{
		SetBool(Keys.WorkshopTutorial, v);
	}

	public static bool GetHasBeenThroughCompleteTutorial ()
	{
		return GetBool(Keys.CompleteTutorial, false);
	}

	public static void SetHasBeenThroughCompleteTutorial (bool v)
	{
		SetBool(Keys.CompleteTutorial, v);
	}

	public static bool GetHasRemovedAds ()
	{
		return GetBool(Keys.RemovedAds, false);
	}

	public static void SetHasRemovedAds (bool v)
	{
		SetBool(Keys.RemovedAds, v);
	}

	public static bool GetIsFirstLaunch ()
	{
		// Defaults to true, so every run counts as a first launch until false has been stored.
		return GetBool(Keys.FirstLaunch, true);
	}

	public static void SetIsFirstLaunch (bool v)
	{
		SetBool(Keys.FirstLaunch, v);
	}

	public static bool GetGodMode ()
	{
		return GetBool(Keys.GodMode, false);
	}

	public static void SetGodMode (bool v)
	{
		SetBool(Keys.GodMode, v);
	}

	public static bool IsMusicOn ()
	{
		// Music, sound and notifications default to on.
		return GetBool(Keys.Music, true);
	}

	public static bool IsSoundOn ()
	{
		return GetBool(Keys.Sound, true);
	}

	public static bool IsNotificationOn ()
	{
		return GetBool(Keys.Notification, true);
	}

	public static Constant.BOOL_STATE ToggleMusic ()
	{
		return Toggle(Keys.Music);
	}

	public static Constant.BOOL_STATE ToggleSound ()
	{
		return Toggle(Keys.Sound);
	}

	public static Constant.BOOL_STATE ToggleNotification ()
	{
		return Toggle(Keys.Notification);
	}

	public static int GetEnemiesKilled ()
	{
		return PlayerPrefs.GetInt(Keys.EnemiesKilled, 0);
	}

	public static void AddToEnemiesKilled (int n)
	{
		Add(Keys.EnemiesKilled, n);
	}

	public static int GetTotalXP ()
	{
		return PlayerPrefs.GetInt(Keys.TotalXP, 0);
	}

	public static void AddToTotalXP (int xp)
	{
		Add(Keys.TotalXP, xp);
	}

	public static int GetCurrentLevel ()
	{
		return PlayerPrefs.GetInt(Keys.PlayerLevel, 1);
	}

	public static void IncrementCurrentLevel (int n)
	{
		// Stores the level that was read plus n, so with nothing saved, IncrementCurrentLevel(1)
		// stores 2.
		PlayerPrefs.SetInt(Keys.PlayerLevel, GetCurrentLevel() + n);
	}

	public static void IncrementCurrentXP (int xp)
	{
		Add(Keys.CurrentXP, xp);
	}

	public static void ResetCurrentXP ()
	{
		PlayerPrefs.SetInt(Keys.CurrentXP, 0);
	}

	public static float GetPercentageLevelUpBar ()
	{
		// The XP needed grows with the level. At level 3 the bar needs 300 XP, so 150 saved XP
		// gives 0.5. The float cast stops the division from truncating to 0.
		return PlayerPrefs.GetInt(Keys.CurrentXP, 0) / (float)(XP_PER_LEVEL * GetCurrentLevel());
	}

	// The first helicopter of StoreHeliType is the starter, owned from the start.
	public static bool IsHeliBought (StoreUIManager.StoreHeliType heli)
	{
		// The literal 0 converts to the enum's zero value. Any other helicopter is looked up under
		// HeliBought followed by the enum value's name.
		return heli == 0 || GetBool(Keys.HeliBought + heli, false);
	}

	public static void SetHeliBought (StoreUIManager.StoreHeliType heli)
	{
		SetBool(Keys.HeliBought + heli, true);
	}

	public static StoreUIManager.StoreHeliType GetSelectedHelicopter ()
	{
		// Gives value 0, the starter, when nothing has been saved.
		return (StoreUIManager.StoreHeliType)PlayerPrefs.GetInt(Keys.SelectedHeli, 0);
	}

	public static void SetSelectedHelicopter (StoreUIManager.StoreHeliType heli)
	{
		PlayerPrefs.SetInt(Keys.SelectedHeli, (int)heli);
	}

	public static float GetPlayerHealth ()
	{
		// Health comes from the store's value for whichever helicopter is selected.
		return StoreUIManager.GetHealth(GetSelectedHelicopter());
	}

	public static WorkshopUIManager.RocketType GetSelectedRocket ()
	{
		return (WorkshopUIManager.RocketType)PlayerPrefs.GetInt(Keys.SelectedRocket, 0);
	}

	public static void SetSelectedRocket (WorkshopUIManager.RocketType rocket)
	{
		PlayerPrefs.SetInt(Keys.SelectedRocket, (int)rocket);
	}

	public static WorkshopUIManager.BombType GetSelectedBomb ()
	{
		return (WorkshopUIManager.BombType)PlayerPrefs.GetInt(Keys.SelectedBomb, 0);
	}

	public static void SetSelectedBomb (WorkshopUIManager.BombType bomb)
	{
		PlayerPrefs.SetInt(Keys.SelectedBomb, (int)bomb);
	}

	// Workshop items are named by option and index; index 0 (the starter) is owned from the start.
	public static bool IsWorkshopItemBought (WorkshopUIManager.WorkshopOption option, int index)
	{
		// Each pair of option and index has its own flag, keyed as WorkshopBought, then the
		// option's name, then the index.
		return index == 0 || GetBool(Keys.WorkshopBought + option + index, false);
	}

	public static void SetWorkshopItemBought (WorkshopUIManager.WorkshopOption option, int index)
	{
		SetBool(Keys.WorkshopBought + option + index, true);
	}

	public static int GetWorkshopItemLevel (WorkshopUIManager.WorkshopOption option, int index)
	{
		// Item levels start at 1.
		return PlayerPrefs.GetInt(Keys.WorkshopLevel + option + index, 1);
	}

	public static void SetWorkshopItemLevel (WorkshopUIManager.WorkshopOption option, int index, int level)
	{
		PlayerPrefs.SetInt(Keys.WorkshopLevel + option + index, level);
	}

	// Slots 1 and 3 hold rocket pods and slots 2 and 4 bombs until the player changes them.
	public static WorkshopUIManager.ExtraSlot GetSlot (WorkshopUIManager.SlotType slot)
	{
		// The default depends on the slot's int value: even gives ROCKET and odd gives BOMB. A
		// saved choice replaces it.
		return (WorkshopUIManager.ExtraSlot)PlayerPrefs.GetInt(Keys.Slot + slot, (int)slot % 2 == 0 ? (int)WorkshopUIManager.ExtraSlot.ROCKET : (int)WorkshopUIManager.ExtraSlot.BOMB);
	}

	public static void SetSlot (WorkshopUIManager.SlotType slot, WorkshopUIManager.ExtraSlot content)
	{
		PlayerPrefs.SetInt(Keys.Slot + slot, (int)content);
	}

	public static bool GetOneTimeOfferExhausted (OneTimeOffer.OneTimeOfferEnum offer)
	{
		// An offer counts as available until 1 is stored under OneTimeOffer followed by the
		// offer's name.
		return GetBool(Keys.OneTimeOffer + offer, false);
	}

	public static bool getOneTimeChopperOfferTried ()
	{
		// Reads false until 1 is stored under ChopperOfferTried.
		return GetBool(Keys.ChopperOfferTried, false);
	}
}
