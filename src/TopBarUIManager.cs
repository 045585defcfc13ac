using UnityEngine;

public class TopBarUIManager : MonoBehaviour
{
	public TextMesh Cash;
	public TextMesh Gold;
	public TextMesh Level;
	public GameObject EnergyBar;
	public TextMesh Energy;
	public GameObject LevelBar;
	// Use this for initialization
	void Start () 
	{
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
		
		// The completion callback runs after each tween, not only on a full bar, so it levels up
		// every time a tween finishes.
		LeanTween.scaleX(LevelBar, percent*21, 0.5f).setOnComplete(SetOnLevelUpBarCompletion);
	}

	public void SetOnLevelUpBarCompletion()
	{
		PlayerPreferenceManager.ResetCurrentXP();
		//Incrementing current level..
		PlayerPreferenceManager.IncrementCurrentLevel(1);
		
	}

	public void SetEnergyBar(float percent)
	{
		// Scales against the current X scale, so each call multiplies it by percent again and does
		// not set an absolute length.
		LeanTween.scaleX(EnergyBar, percent*EnergyBar.transform.localScale.x, 0.5f);
	}
}
