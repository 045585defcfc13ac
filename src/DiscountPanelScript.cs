/*
 * Shows a discounted offer for one plane and sells it for cash. showDetails must run first, since
 * it sets the plane and the price that the buy handler later charges, or it opens the Arsenal
 * scene when cash is short.
 */
using UnityEngine;

public class DiscountPanelScript : MonoBehaviour {

    public tk2dSprite planeImage;

    public TextMesh disounctValue;

    public TextMesh discounctedPrice;

    public Constant.PlayerPlane planeOffer;

    public float discountPercentage;

    private float discounted_Price;

    // Use this for initialization
    void Start () {
	
	}

    public void showDetails(Constant.PlayerPlane offerPlane ) {
        planeOffer = offerPlane;
        planeImage.spriteId = planeImage.GetSpriteIdByName(planeOffer.ToString());
        // The charged price is the unlock price times discountPercentage / 100, so a price of 1000
        // with 30 gives 300.
        discounted_Price =  Constant.getPlaneUnlockPrice(planeOffer) * discountPercentage / 100;
        discounctedPrice.text = discounted_Price + "";

        disounctValue.text = discountPercentage + "%";
    }

    // Update is called once per frame
    void Update () {
	
	}

    void onBuyButtonPressed() {
        if (PreferenceManager.GetCash() >= discounted_Price) {
            // The cast drops the fraction, so a price of 299.5 takes 299 cash after the check
            // passed against 299.5.
            PreferenceManager.addCash(-(int)discounted_Price);
            PreferenceManager.setPlaneUnlockStatus(planeOffer);
            this.gameObject.SetActive(false);

        } else {
            Application.LoadLevel(GameData.Scene.Arsenal);
        }
    }
}
