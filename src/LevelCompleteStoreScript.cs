/*
 * Picks one unbought secondary weapon to offer after a level and fills the offer view with its
 * sprite, name and price. On a win, the pick is the last unbought weapon in weaponsOrderedList
 * that the player can afford. On a loss, it is the weapon after the last bought one, if
 * affordable, or else the shield. The buy button goes through LevelCompleteScript's store handler.
 */
using UnityEngine;
using System;


/// <summary>
/// Script to show info of a weapon to the user, and provide handlers to
/// full fill the Weapon Buy request of the user
/// </summary>

public class LevelCompleteStoreScript : MonoBehaviour {
	
	/// <summary>
	/// weaponToShow scans ids 1 to 8, since its loop stops before this value.
	/// </summary>
	private const int TOTAL_WEAPONS = 9;
	
	public GameObject WeaponView;
	public GameObject BGWait;
	public LevelCompleteScript lvlCompleteScript;

    public Constant.Player_Secondary_Weapon_Type[] weaponsOrderedList;

	private bool isLevelWon;
	
	/// <summary>
	/// The chosen weapon as its enum value. WeaponsDetail rows are indexed by this value minus one,
	/// and column 1 is the price string compared against cash.
	/// </summary>
	private int weaponIndex = 1; 
	
		
	// Use this for initialization
	void Start () {
	
	}

	
	
	public void showWeaonToBuy(bool isWon)
	{
		isLevelWon = isWon;
		weaponToShow();

        if (isWon)
        {
            weaponToShowInWinCase();
        }
        else
        {
            weaponToShowInLoseCase();
        }
		
		// Hides the offer when the pick is id 1 and the player can't afford row 0's price; the
		// view is still filled below.
		if (weaponIndex == 1 && PreferenceManager.GetCash() < System.Convert.ToInt32(SecondarySelectionHandler.WeaponsDetail[0, 1]))
		{
			gameObject.SetActive(false);
		}
		
		loadWeaponDetails();
	}
	
	private void loadWeaponDetails()
	{
		WeaponView.transform.FindChild("CashText").gameObject.SetActive(true);
		WeaponView.transform.FindChild("CashIcon").gameObject.SetActive(true);
		
		// The sprite is looked up by the name from getSpriteNameForWeapon, whose default case
		// falls back to the shield sprite.
		WeaponView.transform.FindChild("WeaponImg").GetComponent<tk2dSprite>().spriteId = WeaponView.transform.FindChild("WeaponImg").GetComponent<tk2dSprite>().GetSpriteIdByName(getSpriteNameForWeapon((Constant.Player_Secondary_Weapon_Type)weaponIndex));
		
		WeaponView.transform.FindChild("WeaponText").GetComponent<TextMesh>().text = ((Constant.Player_Secondary_Weapon_Type)weaponIndex).ToString();
		
		// Shows the price as the raw string from the table.
		WeaponView.transform.FindChild("CashText").GetComponent<TextMesh>().text = SecondarySelectionHandler.WeaponsDetail[weaponIndex -1 , 1] ;
		
	}

    /// <summary>
    /// Moves this view to the world origin, revives the player through the parent's
    /// LevelCompleteScript, and sets ShowStoreOnMain before a two-second delayed load of UIMain.
    /// </summary>
    public void onStorePressed()
    {
        gameObject.transform.position = new Vector3(0f, 0f, 0f);
        BGWait.SetActive(true);
        transform.parent.GetComponent<LevelCompleteScript>().relifeUnit();
        Constant.resumeGame();

        Constant.ShowStoreOnMain = true;
        Invoke("loadLevel", 2f);
    }
	
	private void loadLevel()
    {
        Application.LoadLevel("UIMain");
    }
	
	
	/// <summary>
	/// On a win the level counter advances before the store handler runs, so CURRENT_LVL holds the
	/// next level when the scene changes.
	/// </summary>
	public void onBuyPressed()
	{
		if (isLevelWon)
		{
			Constant.CURRENT_LVL++;
		}
		
		lvlCompleteScript.onStorePressed();
	}
	
	public void onClosePressed()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Deducts the price from row weaponId - 1, then marks weaponIndex as bought (passing 1) and as
	/// the selected weapon.
	/// </summary>
	private void BuyWeapon(int weaponId)
    {
        PreferenceManager.addCash(-System.Convert.ToInt32(SecondarySelectionHandler.WeaponsDetail[weaponId - 1, 1]));
        PreferenceManager.SetWeaponBought((Constant.Player_Secondary_Weapon_Type)weaponIndex, 1);
        PreferenceManager.SetSelectedWeapon(weaponIndex);
    }
	
	/// <summary>
	/// Among ids 1 to 8, minus three special types, a candidate replaces the current pick only if
	/// it is unbought, affordable and pricier than the current pick. For example, with 500 cash, a
	/// current pick costing 100 and an unbought weapon costing 300, the pick moves to that weapon,
	/// and any later candidate must cost more than 300.
	/// </summary>
	private void weaponToShow()
	{
		//also considering the special weapons not to show 
		int userCurrentCash = PreferenceManager.GetCash();
		print("current cash : " + userCurrentCash);
		
		for(int i = 1; i < TOTAL_WEAPONS; i++)
		{// we generally dont show change weapon and warrior missile in the this buy weapon option
			if(i != (int)Constant.Player_Secondary_Weapon_Type.SpleenvilleBlaster
				&& i != (int)Constant.Player_Secondary_Weapon_Type.WarriorWeapon
				&& i != ((int)Constant.Player_Secondary_Weapon_Type.AlienTotem))
			{
				bool weaponNotBought = PreferenceManager.GetWeaponBought((Constant.Player_Secondary_Weapon_Type)i) == 0;
			
				// check first whether this weapon is bought or not
				if (weaponNotBought)
				{
					int weaponCost = System.Convert.ToInt32(SecondarySelectionHandler.WeaponsDetail[i - 1, 1]);
					print("weapon cost : " + weaponCost);
					
					if (userCurrentCash >= weaponCost && weaponCost > System.Convert.ToInt32(SecondarySelectionHandler.
						                                                                         WeaponsDetail[weaponIndex-1, 1]))
					{
						weaponIndex = i;
					}
				}
			}
		}
	}

    /// <summary>
    /// Finds the last list position that holds a bought weapon and offers the next one; for
    /// example, bought weapons at positions 0 and 2 give position 3. If nothing is bought, position
    /// 0 is tried. If the position runs past the list or costs more than the player's cash, the
    /// shield is offered.
    /// </summary>
    private void weaponToShowInLoseCase()
    {
        int userCurrentCash = PreferenceManager.GetCash();
        print("current cash : " + userCurrentCash);

        int boughtWeaponIndex = -1;
        int weaponToShowIndex = 0;

        for (int i = 0; i < weaponsOrderedList.Length; i++)
        {
            bool weaponNotBought = PreferenceManager.GetWeaponBought(weaponsOrderedList[i]) == 0;

            if (!weaponNotBought)
            {
                boughtWeaponIndex = i;
            }
        }

        weaponToShowIndex = boughtWeaponIndex + 1;

        if ( weaponToShowIndex < weaponsOrderedList.Length &&
            userCurrentCash >= System.Convert.ToInt32(SecondarySelectionHandler.WeaponsDetail[System.Convert.ToInt32(weaponsOrderedList[weaponToShowIndex]) - 1, 1]))
        {
            weaponIndex = System.Convert.ToInt32(weaponsOrderedList[weaponToShowIndex]);
        }
        else
        {
            weaponIndex = (int)Constant.Player_Secondary_Weapon_Type.Shield;
        }
    }

    /// <summary>
    /// Scans from the end of the list for the first unbought, affordable weapon, so later list
    /// entries take priority. If none is found, it falls back to position 0 whether or not that one
    /// is bought or affordable.
    /// </summary>
    private void weaponToShowInWinCase()
    {
        
        int userCurrentCash = PreferenceManager.GetCash();
        print("current cash : " + userCurrentCash);

        int showWeaponIndexInOrderdArray = 0;

        for (int i = weaponsOrderedList.Length - 1; i >= 0 ; i--)
        {
            bool weaponNotBought = PreferenceManager.GetWeaponBought(weaponsOrderedList[i]) == 0;

            if (weaponNotBought && userCurrentCash >= System.Convert.ToInt32(SecondarySelectionHandler.WeaponsDetail[System.Convert.ToInt32(weaponsOrderedList[i])-1,1]))
            {
                showWeaponIndexInOrderdArray = i;
                break;
            }
        }

        weaponIndex = System.Convert.ToInt32(weaponsOrderedList[showWeaponIndexInOrderdArray]);
    }
	
	/// <summary>
	/// Maps each weapon type to its sprite name, and any unlisted type gets the shield sprite.
	/// </summary>
	public string getSpriteNameForWeapon(Constant.Player_Secondary_Weapon_Type weaponType)
    {
        switch (weaponType)
        {
            case Constant.Player_Secondary_Weapon_Type.RocketI:
                return "rocket";
            case Constant.Player_Secondary_Weapon_Type.Wingmen:
                return "Wingmen";
            case Constant.Player_Secondary_Weapon_Type.LaserPallets:
                return "lazer";
            case Constant.Player_Secondary_Weapon_Type.TrackerGun:
                return "fire-2";
            case Constant.Player_Secondary_Weapon_Type.DiamondShot:
                return "bullet";
            case Constant.Player_Secondary_Weapon_Type.FlameThrower:
                return "fire-ball";
            case Constant.Player_Secondary_Weapon_Type.LazerTracker:
                return "LaserTracker";
            case Constant.Player_Secondary_Weapon_Type.TwinLaser:
                return "TwinLaser";
			case Constant.Player_Secondary_Weapon_Type.GreenWave:
                return "fire-4";
			case Constant.Player_Secondary_Weapon_Type.LaserWall:
                return "fire-3";
			case Constant.Player_Secondary_Weapon_Type.LaserBurst:
                return "fire-1";
			case Constant.Player_Secondary_Weapon_Type.Lazer:
                return "lazer-tracker";
            case Constant.Player_Secondary_Weapon_Type.Shield:
                return "Shield";
			default:
                return "Shield";
        }
    }
}
