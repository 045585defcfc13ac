using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The player in the 2D levels: shows its child LevelCompleteScript once, lost when the player
/// dies and won when every boss part is destroyed. The game stops while it is shown.
/// </summary>
public class PlayerControlScript : MonoBehaviour {
	public LevelCompleteScript levelComplete;
	public bool isLevelCompleteFailShown;

	private HealthController health;
	private int bossPartsLeft;

	// Boss parts add their health in Start; a new level counts only its own boss.
	void Awake () {
		Constant.BossHealth = 0f;
	}

	void Start () {
		Scorecard.GetInstance().Reset();
		health = GetComponent<HealthController>();
		foreach (Transform child in transform) {
			if (levelComplete == null) levelComplete = child.GetComponent<LevelCompleteScript>();
		}
		bossPartsLeft = FindObjectsOfType(typeof(TankPartCollision)).Length;
		TankPartCollision.onPartDestroyedEvent += onPartDestroyed;
	}

	void OnDestroy () {
		TankPartCollision.onPartDestroyedEvent -= onPartDestroyed;
	}

	void onPartDestroyed () {
		if (--bossPartsLeft <= 0) showLevelComplete(true);
	}

	void Update () {
		if (health != null && health.health <= 0) showLevelComplete(false);
	}

	void showLevelComplete (bool won) {
		if (isLevelCompleteFailShown || levelComplete == null) return;
		isLevelCompleteFailShown = true;
		// The results screen takes over the death from HealthController's 3D crash teardown.
		health.CancelInvoke("DelayedDestroy");
		float healthLeft = Mathf.Clamp(health.health / health.TotalHealth, 0f, 1f);
		int stars = !won ? 0 : healthLeft > 0.66f ? 3 : healthLeft > 0.33f ? 2 : 1;
		int bossScore = won ? (int)Constant.BossHealth : 0;
		levelComplete.gameObject.SetActive(true);
		levelComplete.setValues(won, stars, Scorecard.GetInstance().GetXP() + bossScore, bossScore, (int)Mathf.Clamp(health.health, 0f, health.TotalHealth));
		levelComplete.GetComponentsInChildren<LevelCompleteStoreScript>(true)[0].showWeaonToBuy(won);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Restores the player's health so play can go on; the caller resumes the game.
	/// </summary>
	public void Relife () {
		health.health = health.TotalHealth;
		isLevelCompleteFailShown = false;
	}
}
