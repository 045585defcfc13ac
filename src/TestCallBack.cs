using UnityEngine;


/// <summary>
/// Debug panel: grants currency and XP, spends fuel, bumps the level and toggles god mode, all by
/// writing straight to the player preferences.
/// </summary>
public class TestCallBack : MonoBehaviour
{
    public TextMesh GodModeText;
    // Use this for initialization
    void Start()
    {
        // The label is set from the stored flag so it matches whatever was saved in an earlier
        // session.
        if (PlayerPreferenceManager.GetGodMode())
        {
            GodModeText.text = "GodMode/ON";

        }
        else
        {
            GodModeText.text = "GodMode/OFF";
           
        }
       
       
    }

    // Update is called once per frame
    void Update()
    {

    }
    // This case for Testing Only 
    public void restore()
    {
        GoogleIAB.consumeProduct("android.test.purchased");
        
    }
    // Add Coin 100
    public void AddCoin()
    {
        PlayerPreferenceManager.AddCash(100);

    }

    // Add Gold 100 
    public void AddGold()
    {

        PlayerPreferenceManager.AddGold(100);
    }

    // Add 100 to the current Xp
    public void AddLevel()
    {

        PlayerPreferenceManager.IncrementCurrentXP(100);
    }

    // Use fuel for one play
    public void AddEnergy()
    {

        FuelManager.UseFuel();
    }
    // Set GodMode On or Off
    public void GodMode()
    {
        
        // Reads the stored flag rather than the label text, so the toggle stays correct even if
        // the label is stale.
        if (PlayerPreferenceManager.GetGodMode())
        {
            PlayerPreferenceManager.SetGodMode(false);
            GodModeText.text = "GodMode/OFF";
        }
        else
        {
            PlayerPreferenceManager.SetGodMode(true);
            GodModeText.text = "GodMode/ON";
        }



    }

    // increment level number 
    public void AddLevelNumber()
    {
        // Stops at 12, so repeated presses never raise the stored level past 12.
        if (PreferenceManager.GetLevel() < Constant.TOTAL_LEVELS)
        {
            PreferenceManager.SetLevel(PreferenceManager.GetLevel() + 1);
        }
    }
}
