using UnityEngine;

/// <summary>
/// Helicopter store: shows the chosen helicopter's price and health, buys it for cash or selects an
/// owned one.
/// </summary>
public class StoreUIManager : MonoBehaviour {

	/// <summary>
	/// The first one is the starter. MainMenuUIManager.Helis follows this order.
	/// </summary>
	public enum StoreHeliType { LITTLEBIRD, KAWASAKI, HIND, APACHE }

	static readonly int[] Price = { 0, 6000, 12000, 20000 };
	static readonly int[] Health = { 100, 150, 200, 300 };
	// KAWASAKI's price while its promo timer runs.
	const int KAWASAKI_PROMO_PRICE = 3000;

	public TextMesh PriceText;
	public TextMesh HealthText;
	public GameObject BuyButton;
	public GameObject SelectButton;
	public GameObject SelectedLabel;
	public GameObject PromoSticker;

	StoreHeliType shown;

	void Start () {
		SelectHeli(PlayerPreferenceManager.GetSelectedHelicopter());
	}

	public static int GetHealth (StoreHeliType t) {
		return Health[(int)t];
	}

	// Whole seconds left, as UIManager.SetPromoButton counts them, so the offer ends with its countdown.
	static bool PromoRunning () {
		return (int)(PreferenceManager.getPromoTimer() - System.DateTime.Now).TotalSeconds > 0;
	}

	static int GetPrice (StoreHeliType t) {
		return t == StoreHeliType.KAWASAKI && PromoRunning() ? KAWASAKI_PROMO_PRICE : Price[(int)t];
	}

	public void SelectHeli (StoreHeliType t) {
		shown = t;
		UpdateAttributes();
	}

	public void Buy () {
		if (PlayerPreferenceManager.IsHeliBought(shown)) {
			Select();
			return;
		}
		int price = GetPrice(shown);
		if (PlayerPreferenceManager.GetCash() < price) {
			InAppHandler.PurchaseCurrency(price - PlayerPreferenceManager.GetCash(), InAppHandler.Currency.CASH);
			return;
		}
		PlayerPreferenceManager.AddCash(-price);
		PlayerPreferenceManager.SetHeliBought(shown);
		Select();
		// Hides the promo and stops its countdown at once, through SetPromoButton's else branch.
		if (shown == StoreHeliType.KAWASAKI)
			FindObjectOfType<UIManager>().SetPromoButton();
	}

	public void Select () {
		if (!PlayerPreferenceManager.IsHeliBought(shown))
			return;
		PlayerPreferenceManager.SetSelectedHelicopter(shown);
		UpdateAttributes();
	}

	public void UpdateAttributes () {
		bool owned = PlayerPreferenceManager.IsHeliBought(shown);
		bool selected = owned && PlayerPreferenceManager.GetSelectedHelicopter() == shown;
		if (PriceText != null)
			PriceText.text = owned ? "" : GetPrice(shown).ToString();
		if (HealthText != null)
			HealthText.text = GetHealth(shown).ToString();
		SetActive(BuyButton, !owned);
		SetActive(SelectButton, owned && !selected);
		SetActive(SelectedLabel, selected);
		SetActive(PromoSticker, !owned && shown == StoreHeliType.KAWASAKI && PromoRunning());
	}

	static void SetActive (GameObject g, bool active) {
		if (g != null)
			g.SetActive(active);
	}
}
