using UnityEngine;

public class TopBarUIManager : MonoBehaviour
{
	public TextMesh Cash;
	public TextMesh Gold;
	public TextMesh Level;
	public GameObject EnergyBar;
	public TextMesh Energy;
	public GameObject LevelBar;
	private float energyBarLength;
	private bool levelingUp;
	// Use this for initialization
	void Start () 
	{
		energyBarLength = EnergyBar.transform.localScale.x;
		// Called every frame by Update, which starts new tweens each frame.
		SetEnergyBar(FuelManager.FuelPercentage);
		//Set the current levels..
		SetLevel(PlayerPreferenceManager.GetCurrentLevel(),PlayerPreferenceManager.GetPercentageLevelUpBar());

		SetCash(PlayerPreferenceManager.GetCash());
		SetGold(PlayerPreferenceManager.GetGold());
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Update fuel.
		SetEnergyBar(FuelManager.FuelPercentage);
		//Update level.
		SetLevel(PlayerPreferenceManager.GetCurrentLevel(),PlayerPreferenceManager.GetPercentageLevelUpBar());

		SetCash(PlayerPreferenceManager.GetCash());
		SetGold(PlayerPreferenceManager.GetGold());
	}

	public void SetCash(int cash)
	{
		Cash.text = cash.ToString();
	}

	public void SetGold(int gold)
	{
		Gold.text = gold.ToString();

	}

	public void SetLevel(int level, float percent)
	{
		Level.text = level.ToString();
		// Clamps at a full bar; 1.0 gives an X scale of 21.
		if(percent >= 1)
			percent = 1;
		
		// Only a full bar levels up, once: the first tween to it levels up when it completes.
		var tween = LeanTween.scaleX(LevelBar, percent*21, 0.5f);
		if(percent >= 1 && !levelingUp) { levelingUp = true; tween.setOnComplete(SetOnLevelUpBarCompletion); }
	}

	public void SetOnLevelUpBarCompletion()
	{
		PlayerPreferenceManager.ResetCurrentXP();
		//Incrementing current level..
		PlayerPreferenceManager.IncrementCurrentLevel(1);
		levelingUp = false;
		AchievementsUIManager achievements = FindObjectOfType<AchievementsUIManager>();
		if(achievements != null) achievements.ShowLevelUp(PlayerPreferenceManager.GetCurrentLevel());
	}

	public void SetEnergyBar(float percent)
	{
		// Scales against the bar's full length, its X scale at Start.
		LeanTween.scaleX(EnergyBar, percent*energyBarLength, 0.5f);
	}
}
