/*
 * Drives the energy refill dialog: each frame it rewrites the prompt from the fuel state and shows
 * or hides the refill button, and the two button handlers either spend gold to refill fuel or
 * return to the main menu. The price is EnergyRefillValue gold, and a player who is short is sent
 * to the purchase flow for only the missing amount.
 */
using UnityEngine;

public class EnergyRefillCallbacks : MonoBehaviour {
    //energy
    public UIManager _UIManager;
    public TextMesh EnergyRefillStatement;
    public tk2dButton PositiveButton;
    public tk2dButton NegativeButton;
    public int EnergyRefillValue = 10;

    void Start() {
        // The integer cast truncates, so 150 remaining seconds reads as 2 mins.
        EnergyRefillStatement.text = string.Format("Flight requires energy, Your energy will refill\nautomatically in {0} mins.", (int)(FuelManager.RemainingSeconds / 60f));
    }

    void Update() {
        // Above half fuel the refill is not offered, but at exactly 0.5 the countdown branch still
        // runs.
        if (FuelManager.FuelPercentage > 0.5f) {
            EnergyRefillStatement.text = "You already have enough energy to continue!";
            PositiveButton.gameObject.SetActive(false);
        } else {
            EnergyRefillStatement.text = string.Format("Flight requires energy, Your energy will refill\nautomatically in {0} mins.", (int)(FuelManager.RemainingSeconds / 60f));
            // Under a minute the minutes figure would truncate to 0, so seconds are shown instead;
            // 45.7 seconds shows as 45.
            if (FuelManager.RemainingSeconds < 60f) {
                EnergyRefillStatement.text = string.Format("Flight requires energy, Your energy will refill\nautomatically in {0} seconds.", (int)FuelManager.RemainingSeconds);
            }
            PositiveButton.gameObject.SetActive(true);
        }
    }

    public void OnPositiveButton() {
        // RefillNow is logged on every press, before the gold check decides between Fail and
        // Success.
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "RefillNow");
        
        if (PlayerPreferenceManager.GetGold() < EnergyRefillValue) {
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPStore");
            // With 4 gold against a price of 10, this requests 6 gold, and nothing is refilled or
            // deducted on this press.
            InAppHandler.PurchaseCurrency(EnergyRefillValue - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
            return;
        }

        FuelManager.FillFuel();
        _UIManager.GotoMainMenu();
        // Gold is deducted by adding the negated price after the refill and the screen change.
        PlayerPreferenceManager.AddGold(-1 * EnergyRefillValue);
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
    }

    public void OnNegativeButton() {
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cancel");
        _UIManager.GotoMainMenu();
    }
}
