/*
 * Pause screen logic: a row of selectable icons for health, bomb refill and shield, gold-priced
 * purchases of each that resume play, a sound on/off button pair, and exits to gameplay or the
 * level menu. Icons values index SelectedIconBG, UnSelectedIconBG and IconDescriptionTexts, and
 * GoldCost follows the same order through literal indices, so all of these arrays must keep that
 * order. UpdateUI hides the health and bomb purchase buttons when buying would change nothing.
 */
using UnityEngine;

public class PauseCallbacks : MonoBehaviour {
	public enum Icons {
		HEALTH,
		BOMB,
		SHIELD
	}
	
	public UIManager _UIManager;
	
	public GameObject TopBar;
	public GameObject[] SelectedIconBG;
	public GameObject[] UnSelectedIconBG;
	public GameObject[] IconDescriptionTexts;
	public GameObject HealthButton;
	public GameObject BombButton;
	public TextMesh HealthWarning;
	public TextMesh BombWarning;
	
	public enum SoundStates {
		OFF,
		ON
	}
	
	public GameObject[] SoundStateButtons;
	
	public HealthController playerCollision;
	
	/// <summary>
	/// Gold prices in Icons order: health 5, bomb 7, shield 5.
	/// </summary>
	private int[] GoldCost = { 5, 7, 5 };
	
	PlayerEntity playerEntity;
	
	void Start () {
		// Cached for UpdateUI, while the purchase handlers look the player objects up again.
		playerEntity = FindObjectOfType<PlayerEntity>();
		
		// OnSoundOn and OnSoundOff toggle only when the state differs, so at Start they just show
		// the button that matches the saved setting.
		DisableSoundButtons();
		if (PlayerPreferenceManager.IsSoundOn()) {
			OnSoundOn();
		} else {
			OnSoundOff();
		}
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Expects the other two icon arrays to be at least as long as SelectedIconBG.
	/// </summary>
	void UnSelectAllIcons () {
		for (int i = 0; i < SelectedIconBG.Length; i++) {
			SelectedIconBG[i].SetActive(false);
			UnSelectedIconBG[i].SetActive(true);
			IconDescriptionTexts[i].SetActive(false);
		}
	}
	
	public void OnShieldSelected () {
		UnSelectAllIcons();
		SelectIcon(Icons.SHIELD);
	}
	
	public void OnHealthSelected () {
		UnSelectAllIcons();
		SelectIcon(Icons.HEALTH);
	}
	
	public void OnBombRefillSelected () {
		UnSelectAllIcons();
		SelectIcon(Icons.BOMB);
	}

	void SelectIcon (Icons icon) {
		SelectedIconBG[(int)icon].SetActive(true);
		UnSelectedIconBG[(int)icon].SetActive(false);
		IconDescriptionTexts[(int)icon].SetActive(true);
	}
	
	public void OnShieldBought () {
		if (PlayerPreferenceManager.GetGold() < GoldCost[2]) {
			// Short on gold, only the shortfall is requested: 2 gold held against a price of 5
			// asks for 3, and the game stays paused.
			InAppHandler.PurchaseCurrency(GoldCost[2] - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
			return;
		}
		// The shield is applied before gold is deducted, whereas the health and bomb handlers
		// deduct first.
		FindObjectOfType<PlayerCollisionScript>().ActivateShield();
		PlayerPreferenceManager.AddGold(-1 * GoldCost[2]);
		OnResume();
	}
	
	public void OnHealthBought () {
		if (PlayerPreferenceManager.GetGold() < GoldCost[0]) {
			InAppHandler.PurchaseCurrency(GoldCost[0] - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
			return;
		}
		PlayerPreferenceManager.AddGold(-1 * GoldCost[0]);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<HealthController>().health = player.GetComponent<HealthController>().TotalHealth;
		OnResume();
	} 
	
	public void OnBombRefillBought () {
		if (PlayerPreferenceManager.GetGold() < GoldCost[1]) {
			InAppHandler.PurchaseCurrency(GoldCost[1] - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
			return;
		}
		PlayerPreferenceManager.AddGold(-1 * GoldCost[1]);
		FindObjectOfType<PlayerEntity>().RefillBombs();
		FindObjectOfType<HUDHandler>().updateBombText();
		OnResume();
	}
	
	public void UpdateUI () {
		// Uses exact equality, so only full health hides the health purchase and shows the
		// warning.
		if (playerCollision.health == playerCollision.TotalHealth) {
			HealthButton.SetActive(false);
			HealthWarning.gameObject.SetActive(true);
		} else {
			HealthButton.SetActive(true);
			HealthWarning.gameObject.SetActive(false);
		}
		// When HasBombs is false, Not Available takes precedence over the Already Full check.
		if (!playerEntity.HasBombs()) {
			BombButton.SetActive(false);
			BombWarning.text = "Not Available";
			BombWarning.gameObject.SetActive(true);
		} else if (playerEntity.AreBombsFull()) {
			BombButton.SetActive(false);
			BombWarning.text = "Already Full";
			BombWarning.gameObject.SetActive(true);
		} else {
			BombButton.SetActive(true);
			BombWarning.gameObject.SetActive(false);
		}
	}
	
	public void OnGotoLevels () {
		Constant.resumeGame();
		// The timescale is set back to the game value before the menu scene loads.
		Time.timeScale = Constant.GAME_TIMESCALE;
		AdManager.ShowAdmobInterstitial();
		PreferenceManager.SetJumpToLevelScreen(true);
		Application.LoadLevel("Menus");
		this.gameObject.SetActive(false);
	}
	
	public void OnResume () {
		Constant.resumeGame();
		Time.timeScale = Constant.GAME_TIMESCALE;
		GameObject.FindGameObjectWithTag("CameraHolder").GetComponent<NewCameraController>().LevelStarted = true;
		_UIManager.GotoGamePlay();
	}
	
	public void OnSoundOff () {
		// Toggling only when the state differs means repeated calls leave sound off.
		if (PlayerPreferenceManager.IsSoundOn()) {
			PlayerPreferenceManager.ToggleSound();
		}
		DisableSoundButtons();
		// SoundStates values index SoundStateButtons, OFF at 0 and ON at 1, and only the button
		// for the current state stays active.
		SoundStateButtons[(int)SoundStates.OFF].SetActive(true);
	}
	
	public void OnSoundOn () {
		if (!PlayerPreferenceManager.IsSoundOn()) {
			PlayerPreferenceManager.ToggleSound();
		}
		DisableSoundButtons();
		SoundStateButtons[(int)SoundStates.ON].SetActive(true);
	}
	
	void DisableSoundButtons () {
		for (int i = 0; i < SoundStateButtons.Length; i++) {
			SoundStateButtons[i].SetActive(false);
		}
	}
}
