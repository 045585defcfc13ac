using UnityEngine;

/// <summary>
/// Workshop: cannons, rocket pods and bombs (shown, bought, equipped, upgraded) and four extra slots
/// that each hold a rocket pod or a bomb. Choices are saved through the preference managers.
/// </summary>
public class WorkshopUIManager : MonoBehaviour {

	public enum WorkshopOption { CANNON, ROCKET, BOMB, EXTRA_SLOT }
	public enum CannonType { YELLOW, ORANGE, RED, BLUE }
	public enum RocketType { STARTER, INTERMEDIATE, ADVANCED, EXPERT, NONE }
	public enum BombType { SMALL, MEDIUM, LARGE, GIANT }
	public enum SlotType { SLOT1, SLOT2, SLOT3, SLOT4 }
	public enum ExtraSlot { ROCKET, BOMB }

	// Cash prices by option (CANNON, ROCKET, BOMB) and item; item 0 is the starter, owned.
	static readonly int[][] Prices = { new[] { 0, 1000, 2500, 5000 }, new[] { 0, 1500, 3000, 6000 }, new[] { 0, 800, 2000, 4000 } };
	// Bombs carried per slot holding a bomb, by BombType.
	static readonly int[] BombsPerSlot = { 3, 4, 5, 6 };
	// Cannons and rockets go up to MAX_LEVEL; level n to n + 1 costs n * UPGRADE_PRICE.
	const int MAX_LEVEL = 5, UPGRADE_PRICE = 500;

	/// <summary>
	/// Indexed by WorkshopOption: the option's panel, its price and level texts and its buy and
	/// upgrade buttons.
	/// </summary>
	public GameObject[] OptionPanels;
	public TextMesh[] PriceTexts;
	public TextMesh[] LevelTexts;
	public GameObject[] BuyButtons;
	public GameObject[] UpgradeButtons;
	/// <summary>Indexed by SlotType: what the slot holds, and the marker of the picked slot.</summary>
	public TextMesh[] SlotTexts;
	public GameObject[] SlotMarkers;
	public GameObject PlayButton;

	int[] shown = new int[3];
	SlotType selectedSlot;

	public void SelectOption (WorkshopOption o) {
		for (int k = 0; k < 4; k++)
			SetActive(At(OptionPanels, k), k == (int)o);
		if (o == WorkshopOption.EXTRA_SLOT) {
			RedrawSlots();
		} else {
			shown[(int)o] = Equipped(o);
			Redraw(o);
		}
	}

	public void HeliView () {
		for (int k = 0; k < 4; k++)
			SetActive(At(OptionPanels, k), false);
	}

	public void ShowPlayButton (bool show) {
		SetActive(PlayButton, show);
	}

	public void SetCannon (CannonType c) {
		Show(WorkshopOption.CANNON, (int)c);
	}

	public void SetRocket (RocketType r) {
		Show(WorkshopOption.ROCKET, (int)r);
	}

	public void SetBomb (BombType b) {
		Show(WorkshopOption.BOMB, (int)b);
	}

	public void BuyCannon () {
		Buy(WorkshopOption.CANNON);
	}

	public void BuyRocket () {
		Buy(WorkshopOption.ROCKET);
	}

	public void BuyBomb () {
		Buy(WorkshopOption.BOMB);
	}

	public void Upgradecannon () {
		Upgrade(WorkshopOption.CANNON);
	}

	public void UpgradeRocket () {
		Upgrade(WorkshopOption.ROCKET);
	}

	public void SelectSlot (SlotType s) {
		selectedSlot = s;
		RedrawSlots();
	}

	public void SelectRocketBomb (ExtraSlot e) {
		PlayerPreferenceManager.SetSlot(selectedSlot, e);
		RedrawSlots();
	}

	public static int GetBombCapacity () {
		int slots = 0;
		for (int k = 0; k < 4; k++)
			if (PlayerPreferenceManager.GetSlot((SlotType)k) == ExtraSlot.BOMB)
				slots++;
		return slots * BombsPerSlot[(int)PlayerPreferenceManager.GetSelectedBomb()];
	}

	static int Equipped (WorkshopOption o) {
		if (o == WorkshopOption.CANNON)
			return PreferenceManager.GetCannonSelected();
		if (o == WorkshopOption.ROCKET)
			return PreferenceManager.GetRocketSelected();
		return (int)PlayerPreferenceManager.GetSelectedBomb();
	}

	static void Equip (WorkshopOption o, int i) {
		if (o == WorkshopOption.CANNON)
			PreferenceManager.SetCannonSelected(i);
		else if (o == WorkshopOption.ROCKET)
			PlayerPreferenceManager.SetSelectedRocket((RocketType)i);
		else
			PlayerPreferenceManager.SetSelectedBomb((BombType)i);
	}

	void Show (WorkshopOption o, int i) {
		shown[(int)o] = i;
		if (PlayerPreferenceManager.IsWorkshopItemBought(o, i))
			Equip(o, i);
		Redraw(o);
	}

	void Buy (WorkshopOption o) {
		int i = shown[(int)o];
		if (!PlayerPreferenceManager.IsWorkshopItemBought(o, i)) {
			if (!Spend(Prices[(int)o][i]))
				return;
			PlayerPreferenceManager.SetWorkshopItemBought(o, i);
		}
		Equip(o, i);
		Redraw(o);
	}

	void Upgrade (WorkshopOption o) {
		int i = Equipped(o), level = PlayerPreferenceManager.GetWorkshopItemLevel(o, i);
		if (level >= MAX_LEVEL || !Spend(level * UPGRADE_PRICE))
			return;
		PlayerPreferenceManager.SetWorkshopItemLevel(o, i, level + 1);
		shown[(int)o] = i;
		Redraw(o);
	}

	// Short of cash, the store is asked for the shortfall and nothing is spent.
	static bool Spend (int price) {
		int cash = PlayerPreferenceManager.GetCash();
		if (cash < price) {
			InAppHandler.PurchaseCurrency(price - cash, InAppHandler.Currency.CASH);
			return false;
		}
		PlayerPreferenceManager.AddCash(-price);
		return true;
	}

	// An unowned item shows its price and Buy; an owned one its level and, below the top level,
	// the upgrade price and Upgrade (bombs have no levels).
	void Redraw (WorkshopOption o) {
		int k = (int)o, i = shown[k], level = PlayerPreferenceManager.GetWorkshopItemLevel(o, i);
		bool owned = PlayerPreferenceManager.IsWorkshopItemBought(o, i);
		bool upgradable = owned && o != WorkshopOption.BOMB && level < MAX_LEVEL;
		SetText(At(PriceTexts, k), !owned ? Prices[k][i].ToString() : upgradable ? (level * UPGRADE_PRICE).ToString() : "");
		SetText(At(LevelTexts, k), owned && o != WorkshopOption.BOMB ? level.ToString() : "");
		SetActive(At(BuyButtons, k), !owned);
		SetActive(At(UpgradeButtons, k), upgradable);
	}

	void RedrawSlots () {
		for (int k = 0; k < 4; k++) {
			SetText(At(SlotTexts, k), PlayerPreferenceManager.GetSlot((SlotType)k).ToString());
			SetActive(At(SlotMarkers, k), k == (int)selectedSlot);
		}
	}

	static T At<T> (T[] a, int i) where T : class {
		return a != null && i < a.Length ? a[i] : null;
	}

	static void SetActive (GameObject g, bool active) {
		if (g != null)
			g.SetActive(active);
	}

	static void SetText (TextMesh t, string s) {
		if (t != null)
			t.text = s;
	}
}
