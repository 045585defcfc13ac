/*
 * Wraps Google Play in-app billing through the Prime31 GoogleIAB plugin to sell cash packs, gold
 * packs, a continue item and ad removal, and reports the results through static events. A static
 * Purchase_* method, or PurchaseCurrency picking one from an amount, records the currency and
 * starts a store purchase. The store's awaiting-verification callback sends the receipt to
 * ServerCallHandler, and only a Success reply reaches purchaseVerifiedEvent, which consumes the
 * item, credits PlayerPreferenceManager and raises the matching event. A separate inventory path
 * starts when billing is reported supported, or after an "Item Already Owned" failure: it caches
 * store prices in Constant.InApp_PriceList and grants and consumes any pack still owned. Plugin
 * events are subscribed in OnEnable and removed in OnDisable, and initialize runs the plugin setup
 * once, guarded by a static flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Prime31;

public class InAppHandler : MonoBehaviour
{
    #region Ids and Constants

    #region Product Ids
    /// <summary>
    /// Store product ids passed to GoogleIAB and compared with string Equals, which is an exact,
    /// case-sensitive match against productId or the verified sku.
    /// </summary>
    public const string InAppID_AdRemoval = "wog3.noads";
    public const string InAppID_Continue = "wog3.continue";
    /// <summary>
    /// Cash1 to Cash6 and Gold1 to Gold6 pair by number with CashPack1 to 6 and GoldPack1 to 6 in
    /// both grant chains, so hb0010 (Cash3) credits 1800 cash.
    /// </summary>
    public const string InAppID_Cash1 = "hb0008";
    public const string InAppID_Cash2 = "hb0009";
    public const string InAppID_Cash3 = "hb0010";
    public const string InAppID_Cash4 = "hb0011";
    public const string InAppID_Cash5 = "hb0012";
    public const string InAppID_Cash6 = "hb0013";
    public const string InAppID_Cash7 = "hb0014";
    public const string InAppID_Gold1 = "hb0001";
    public const string InAppID_Gold2 = "hb0002";
    public const string InAppID_Gold3 = "hb0003";
    public const string InAppID_Gold4 = "hb0004";
    public const string InAppID_Gold5 = "hb0005";
    public const string InAppID_Gold6 = "hb0006";
    public const string InAppID_Gold7 = "hb0007";
    #endregion
    #region Quantity Constants
    /// <summary>
    /// Amounts credited for each pack; PurchaseCurrency also uses them as thresholds in ascending
    /// order, so each list must stay increasing for its pack choice to hold.
    /// </summary>
    private const int GoldPack1 = 10;
    private const int GoldPack2 = 20;
    private const int GoldPack3 = 60;
    private const int GoldPack4 = 150;
    private const int GoldPack5 = 350;
    private const int GoldPack6 = 950;
    private const int CashPack1 = 300;
    private const int CashPack2 = 600;
    private const int CashPack3 = 1800;
    private const int CashPack4 = 4500;
    private const int CashPack5 = 10500;
    private const int CashPack6 = 28500;
    #endregion

    #endregion

    #region Public events

    /// <summary>
    /// Every event starts with an empty delegate, so raising it with no subscribers does not throw;
    /// being static, subscribers stay attached until they remove themselves.
    /// </summary>
    public static event Action<bool> AdStatusRecieved = delegate { };
    /// <summary>
    /// Raised with the pack amount for both cash and gold grants, so listeners receive 300 for
    /// Cash1 and 10 for Gold1 alike.
    /// </summary>
    public static event Action<int> CashPurchased = delegate { };
    public static event Action ContinuePurchased = delegate { };
    public static event Action AirstrikePurchased = delegate { };
    public static event Action PurchaseSuccess = delegate {};
    public static event Action QuerySuccess = delegate { };
    /// <summary>
    /// Carries LAST_PURCHASE_ATTEMPT_CURRENCY, the currency of the most recent recorded purchase
    /// request.
    /// </summary>
    public static event Action<Currency> PurchaseFailed = delegate { };

    #endregion

    #region Private fields
    /// <summary>
    /// Static so that the static initialize calls the plugin setup only once, even if several
    /// InAppHandler objects run Start.
    /// </summary>
    static bool initialized = false;
    private bool doneInit = false;
    private bool shownOnce = false;
    /// <summary>
    /// Read by both inventory callbacks: while it is false they raise AdStatusRecieved(false).
    /// UpdateAdStatus does not change it.
    /// </summary>
    public static bool areAdsDisabled = false;
    #endregion

    #region Unity lifecycle

    /// <summary>
    /// Set by each Purchase_Cash and Purchase_Gold method and by PurchaseCurrency before the store
    /// request, then read by purchaseFailedEvent. Purchase_Continue and Purchase_AdRemoval leave it
    /// as it was, so their failures report the earlier value (CASH before any attempt).
    /// </summary>
    static Currency LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.CASH;

    public void Start()
    {
        // Keeps this object, and with it the billing subscriptions, alive across scene loads.
        DontDestroyOnLoad(this);
        initialize();
        

    }

    /// <summary>
    /// Static, so it can be called without an instance; later calls only log.
    /// </summary>
    public static void initialize()
    {

        if (!initialized)
        {

            var key = "YOUR_GOOGLE_PLAY_LICENSE_KEY"; 

            // The plugin reports the outcome of setup through billingSupportedEvent or
            // billingNotSupportedEvent, and only the first leads to the inventory query.
            GoogleIAB.init(key);
            Debug.Log("after init");

            // Set only after init returns, so an exception inside init leaves the flag false and a
            // later call tries again.
            initialized = true;
        }
        else
        {
            Debug.Log("InApp Already initialized.");
        }
    }


    void OnEnable()
    {
        // Each handler added here is removed in OnDisable; the two lists must match, or a disable
        // and re-enable would leave handlers firing twice.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void AdStatus(bool status)
    {
    
        print("Ad Status = " + status);
    
    }
  

    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;

        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void OnDestroy()
    {
        print("Script was destroyed");
    }

    #endregion

    #region Event listeners




    #region Itunes IAP Methods

    void itemDataRequestFailedEvent()
    {

        Debug.Log("itemDataRequestFailedEvent");
    }

    void purchaseUpdatesRequestFailedEvent()
    {

        Debug.Log("purchaseUpdatesRequestFailedEvent");

    }
    void onSdkAvailableEvent(bool isTestMode)
    {

        Debug.Log("onSdkAvailableEvent. isTestMode: " + isTestMode);
    }

    void onGetUserIdResponseEvent(string userId)
    {

        Debug.Log("onGetUserIdResponseEvent: " + userId);
    }

  

    #endregion

    #region Google Play IAP Methods

    /// <summary>
    /// First step of the inventory path: it queries the twelve cash and gold packs so their prices
    /// are cached and any pack still owned is granted.
    /// </summary>
    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        // Same list as the re-query in purchaseFailedEvent; a new pack id must be added to both
        // lists and to both grant chains before it is priced and granted.
        var skus = new string[] 
        { 
            InAppID_Cash1, 
            InAppID_Cash2,
            InAppID_Cash3, 
            InAppID_Cash4,
            InAppID_Cash5,
            InAppID_Cash6,
            InAppID_Gold1,
            InAppID_Gold2,
            InAppID_Gold3, 
            InAppID_Gold4,
            InAppID_Gold5,
            InAppID_Gold6
        };
        GoogleIAB.queryInventory(skus);

    }


    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }


    /// <summary>
    /// Handles every successful queryInventory, whether it came from billingSupportedEvent,
    /// purchaseFailedEvent or RestorePurchases. Prices are stored first, then each owned item is
    /// matched to its pack, consumed and credited in the same pass, without waiting for
    /// consumePurchaseSucceededEvent. Ad removal is not consumed, so it shows up in each later
    /// query and sets the preference again. Ids outside the chain are ignored.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);

        // Stores each returned sku's price under its productId, so a query over fewer skus, as in
        // RestorePurchases, touches only those entries.
        for (int i = 0; i < skus.Count; i++)
        {
            Constant.InApp_PriceList[skus[i].productId] = skus[i].price;
            Debug.LogError(" InAPPGw ..." + skus[i].productId + " _____ " + skus[i].price);
        }

        // Owned consumable packs are purchases the store still holds as unconsumed. Consuming them
        // lets the store sell them again.
        for (int i = 0; i < purchases.Count; i++)
        {
            GooglePurchase item = purchases[i];
            if (item.productId.Equals(InAppID_Cash1))
            {
                GoogleIAB.consumeProduct(InAppID_Cash1);
                PlayerPreferenceManager.AddCash(CashPack1);
                CashPurchased(CashPack1);
            }
            else if (item.productId.Equals(InAppID_Cash2))
            {
                GoogleIAB.consumeProduct(InAppID_Cash2);
                PlayerPreferenceManager.AddCash(CashPack2);
                CashPurchased(CashPack2);
            }
            else if (item.productId.Equals(InAppID_Cash3))
            {
                GoogleIAB.consumeProduct(InAppID_Cash3);
                PlayerPreferenceManager.AddCash(CashPack3);
                CashPurchased(CashPack3);
            }
            else if (item.productId.Equals(InAppID_Cash4))
            {
                GoogleIAB.consumeProduct(InAppID_Cash4);
                PlayerPreferenceManager.AddCash(CashPack4);
                CashPurchased(CashPack4); ;
            }
            else if (item.productId.Equals(InAppID_Cash5))
            {
                GoogleIAB.consumeProduct(InAppID_Cash5);
                PlayerPreferenceManager.AddCash(CashPack5);
                CashPurchased(CashPack5);
            }
            else if (item.productId.Equals(InAppID_Cash6))
            {
                GoogleIAB.consumeProduct(InAppID_Cash6);
                PlayerPreferenceManager.AddCash(CashPack6);
                CashPurchased(CashPack6);
            }
            else if (item.productId.Equals(InAppID_Gold1))
            {
                GoogleIAB.consumeProduct(InAppID_Gold1);
                PlayerPreferenceManager.AddGold(GoldPack1);
                CashPurchased(GoldPack1);
            }
            else if (item.productId.Equals(InAppID_Gold2))
            {
                GoogleIAB.consumeProduct(InAppID_Gold2);
                PlayerPreferenceManager.AddGold(GoldPack2);
                CashPurchased(GoldPack2);
            }
            else if (item.productId.Equals(InAppID_Gold3))
            {
                GoogleIAB.consumeProduct(InAppID_Gold3);
                PlayerPreferenceManager.AddGold(GoldPack3);
                CashPurchased(GoldPack3);
            }
            else if (item.productId.Equals(InAppID_Gold4))
            {
                GoogleIAB.consumeProduct(InAppID_Gold4);
                PlayerPreferenceManager.AddGold(GoldPack4);
                CashPurchased(GoldPack4);
            }
            else if (item.productId.Equals(InAppID_Gold5))
            {
                GoogleIAB.consumeProduct(InAppID_Gold5);
                PlayerPreferenceManager.AddGold(GoldPack5);
                CashPurchased(GoldPack5);
            }
            else if (item.productId.Equals(InAppID_Gold6))
            {
                GoogleIAB.consumeProduct(InAppID_Gold6);
                PlayerPreferenceManager.AddGold(GoldPack6);
                CashPurchased(GoldPack6);
            }
            else if (item.productId.Equals(InAppID_AdRemoval))
                UpdateAdStatus();
        }


        // Reached after the loop whatever was owned. Listeners get false only while areAdsDisabled
        // is false, and then QuerySuccess is raised on every successful query.
        if (!areAdsDisabled)
        {
            AdStatusRecieved(false);
        }
        QuerySuccess();

    }


    /// <summary>
    /// A failed query reports the same false ad status as a successful one, but raises neither
    /// QuerySuccess nor PurchaseFailed.
    /// </summary>
    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        if (!areAdsDisabled)
        {
            AdStatusRecieved(false);
        }
    }


    /// <summary>
    /// Second step of the purchase path: the store has finished the purchase and hands over the raw
    /// purchase data and signature, which go to server verification before anything is granted.
    /// </summary>
    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
        verifyReceiptForAndroid(purchaseData, signature);
    }

    public void verifyReceiptForAndroid(string purchaseData, string signature)
    {
        Debug.Log("verifyReceiptForAndroid. purchaseData: " + purchaseData + ", signature: " + signature);



        // The callback runs when ServerCallHandler answers; the sku it grants is the one in the
        // reply, not one read from purchaseData.
        ServerCallHandler.VerifyInappPurchase(this, purchaseData, signature, (ServerConstants.ResponceStatusCodes code, string msg, string sku) =>
        {

            switch (code)
            {
                case ServerConstants.ResponceStatusCodes.Success:
                    ServerCallHandler.PrintMessageInLog("Verification Success: " + msg);
                    Debug.Log("Purchase successful with Product_id: " + sku);
                    purchaseVerifiedEvent(sku);
                    break;
                // Any other status code only logs. Nothing is consumed or credited and
                // PurchaseFailed is not raised, so the item stays unconsumed at the store.
                default:
                    ServerCallHandler.PrintMessageInLog("Verification Failed: " + msg);
                    break;
            }

        });
    }


    /// <summary>
    /// Grants the pack named by the verified sku. PurchaseSuccess fires first for any sku, unknown
    /// ones included, and the three analytics flows log Success afterwards whichever branch
    /// matched. Continue is consumed so it can be bought again; ad removal is not consumed and only
    /// sets the preference.
    /// </summary>
    void purchaseVerifiedEvent(string purchase)
    {
        PurchaseSuccess();

        Debug.Log("purchaseSucceededEvent: " + purchase);
        if (purchase.Equals(InAppID_Cash1))
        {
            GoogleIAB.consumeProduct(InAppID_Cash1);
            PlayerPreferenceManager.AddCash(CashPack1);
            CashPurchased(CashPack1);
        }
        else if (purchase.Equals(InAppID_Cash2))
        {
            GoogleIAB.consumeProduct(InAppID_Cash2);
            PlayerPreferenceManager.AddCash(CashPack2);
            CashPurchased(CashPack2);
        }
        else if (purchase.Equals(InAppID_Cash3))
        {
            GoogleIAB.consumeProduct(InAppID_Cash3);
            PlayerPreferenceManager.AddCash(CashPack3);
            CashPurchased(CashPack3);
        }
        else if (purchase.Equals(InAppID_Cash4))
        {
            GoogleIAB.consumeProduct(InAppID_Cash4);
            PlayerPreferenceManager.AddCash(CashPack4);
            CashPurchased(CashPack4);
        }
        else if (purchase.Equals(InAppID_Cash5))
        {
            GoogleIAB.consumeProduct(InAppID_Cash5);
            PlayerPreferenceManager.AddCash(CashPack5);
            CashPurchased(CashPack5);
        }
        else if (purchase.Equals(InAppID_Cash6))
        {
            GoogleIAB.consumeProduct(InAppID_Cash6);
            PlayerPreferenceManager.AddCash(CashPack6);
            CashPurchased(CashPack6);
        }
        else if (purchase.Equals(InAppID_Gold1))
        {
            GoogleIAB.consumeProduct(InAppID_Gold1);
            PlayerPreferenceManager.AddGold(GoldPack1);
            CashPurchased(GoldPack1);
        }
        else if (purchase.Equals(InAppID_Gold2))
        {
            GoogleIAB.consumeProduct(InAppID_Gold2);
            PlayerPreferenceManager.AddGold(GoldPack2);
            CashPurchased(GoldPack2);
        }
        else if (purchase.Equals(InAppID_Gold3))
        {
            GoogleIAB.consumeProduct(InAppID_Gold3);
            PlayerPreferenceManager.AddGold(GoldPack3);
            CashPurchased(GoldPack3);
        }
        else if (purchase.Equals(InAppID_Gold4))
        {
            GoogleIAB.consumeProduct(InAppID_Gold4);
            PlayerPreferenceManager.AddGold(GoldPack4);
            CashPurchased(GoldPack4);
        }
        else if (purchase.Equals(InAppID_Gold5))
        {
            GoogleIAB.consumeProduct(InAppID_Gold5);
            PlayerPreferenceManager.AddGold(GoldPack5);
            CashPurchased(GoldPack5);
        }
        else if (purchase.Equals(InAppID_Gold6))
        {
            GoogleIAB.consumeProduct(InAppID_Gold6);
            PlayerPreferenceManager.AddGold(GoldPack6);
            CashPurchased(GoldPack6);
        }
        else if (purchase.Equals(InAppID_Continue))
        {
            GoogleIAB.consumeProduct(InAppID_Continue);
            ContinuePurchased();
        }
        else if (purchase.Equals(InAppID_AdRemoval))
            UpdateAdStatus();

        // Success is appended after the grant, following the pack label that the Purchase_* method
        // appended when the request was made.
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Success", "IAPStore");
        
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success", "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "Success", "IAPStore");



        
    }

    #endregion

    /// <summary>
    /// Only logs; credits come from purchaseVerifiedEvent or from an inventory query.
    /// </summary>
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);

    }

    /// <summary>
    /// Stores ad removal through PlayerPreferenceManager; it neither changes areAdsDisabled nor
    /// raises AdStatusRecieved.
    /// </summary>
    void UpdateAdStatus()
    {
        PlayerPreferenceManager.SetHasRemovedAds(true);
    }

    /// <summary>
    /// An error containing "Item Already Owned" is treated as an unconsumed pack. Instead of
    /// reporting failure, the handler queries the twelve pack ids so queryInventorySucceededEvent
    /// grants and consumes it; the continue and ad removal ids are not in that list.
    /// </summary>
    void purchaseFailedEvent(string error)
    {
        Debug.Log("purchaseFailedEvent: " + error);
        if (error.Contains("Item Already Owned"))
        {
            Debug.Log("Item Already Owned, now querying");
            var skus = new string[] 
            { 
                InAppID_Cash1, 
                InAppID_Cash2,
                InAppID_Cash3, 
                InAppID_Cash4,
                InAppID_Cash5,
                InAppID_Cash6,
                InAppID_Gold1,
                InAppID_Gold2,
                InAppID_Gold3, 
                InAppID_Gold4,
                InAppID_Gold5,
                InAppID_Gold6
            };
            GoogleIAB.queryInventory(skus);
        }
        else
        {
            // Any other error logs Fail to all three flows and raises PurchaseFailed with the last
            // requested currency.
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "Fail", "IAPStore");

            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Fail", "IAPStore");
            GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail", "IAPStore");


            
            PurchaseFailed(LAST_PURCHASE_ATTEMPT_CURRENCY);
        }
    }


    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }

    /// <summary>
    /// Sets no failure currency and logs no analytics; success arrives as ContinuePurchased after
    /// verification.
    /// </summary>
    public static void Purchase_Continue()
    {
        GoogleIAB.purchaseProduct(InAppID_Continue);
    }

    /// <summary>
    /// The grant happens in UpdateAdStatus, reached from purchaseVerifiedEvent or from any
    /// inventory query that includes this id, such as RestorePurchases.
    /// </summary>
    public static void Purchase_AdRemoval()
    {
        Debug.Log("Purchasing ad removal");

        GoogleIAB.purchaseProduct(InAppID_AdRemoval);
    }

    /// <summary>
    /// Each cash or gold request sets the failure currency before the store call, then logs the
    /// pack label, "Cash300" here, before the outcome is known.
    /// </summary>
    public static void Purchase_Cash1()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.CASH;
        GoogleIAB.purchaseProduct(InAppID_Cash1);

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Cash" + CashPack1, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cash" + CashPack1, "IAPStore");
    }

    public static void Purchase_Cash2()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.CASH;
        GoogleIAB.purchaseProduct(InAppID_Cash2);

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Cash" + CashPack2, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cash" + CashPack2, "IAPStore");
    }

    public static void Purchase_Cash3()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.CASH;
        GoogleIAB.purchaseProduct(InAppID_Cash3);

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Cash" + CashPack3, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cash" + CashPack3, "IAPStore");
    }

    public static void Purchase_Cash4()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.CASH;
        GoogleIAB.purchaseProduct(InAppID_Cash4); 

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Cash" + CashPack4, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cash" + CashPack4, "IAPStore");
    }
    
    public static void Purchase_Cash5()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.CASH;
        GoogleIAB.purchaseProduct(InAppID_Cash5);

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Cash" + CashPack5, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cash" + CashPack5, "IAPStore");
    }

    public static void Purchase_Cash6()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.CASH;
        GoogleIAB.purchaseProduct(InAppID_Cash6);

        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Cash" + CashPack6, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cash" + CashPack6, "IAPStore");
    }

    /// <summary>
    /// Gold requests also log to OneTimeOfferFlow, which cash requests do not.
    /// </summary>
    public static void Purchase_Gold1()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.GOLD;
        GoogleIAB.purchaseProduct(InAppID_Gold1);
        
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Gold" + GoldPack1, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Gold" + GoldPack1, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "Gold" + GoldPack1, "IAPStore");
    }

    public static void Purchase_Gold2()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.GOLD;
        GoogleIAB.purchaseProduct(InAppID_Gold2);
        
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Gold" + GoldPack2, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Gold" + GoldPack2, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "Gold" + GoldPack2, "IAPStore");
    }

    public static void Purchase_Gold3()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.GOLD;
        GoogleIAB.purchaseProduct(InAppID_Gold3);
        
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Gold" + GoldPack3, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Gold" + GoldPack3, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "Gold" + GoldPack3, "IAPStore");
    }

    public static void Purchase_Gold4()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.GOLD;
        GoogleIAB.purchaseProduct(InAppID_Gold4);
        
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Gold" + GoldPack4, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Gold" + GoldPack4, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "Gold" + GoldPack4, "IAPStore");
    }

    public static void Purchase_Gold5()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.GOLD;
        GoogleIAB.purchaseProduct(InAppID_Gold5);
        
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Gold" + GoldPack5, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Gold" + GoldPack5, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "Gold" + GoldPack5, "IAPStore");
    }

    public static void Purchase_Gold6()
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = Currency.GOLD;
        GoogleIAB.purchaseProduct(InAppID_Gold6);
        
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "Gold" + GoldPack6, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Gold" + GoldPack6, "IAPStore");
        GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "Gold" + GoldPack6, "IAPStore");
    }

    /// <summary>
    /// Queries only the ad removal id. The result goes through queryInventorySucceededEvent, which
    /// sets the preference if the item is owned and raises QuerySuccess, leaving other cached
    /// prices as they were.
    /// </summary>
    public static void RestorePurchases()
    {
        var skus = new string[] 
        { 
            InAppID_AdRemoval 
        };
        GoogleIAB.queryInventory(skus);
    }

    #endregion



    #region public methods

    /// <summary>
    /// Picks the first pack strictly larger than amount and falls back to the largest. Cash 500 is
    /// not below 300 but is below 600, so Cash2 (600) is bought; cash 300 also buys Cash2; 20000 is
    /// not below 10500, so it buys Cash6 (28500). Gold 5 buys Gold1 (10). Any currency other than
    /// CASH takes the gold branch.
    /// </summary>
    public static void PurchaseCurrency(int amount, Currency currency)
    {
        LAST_PURCHASE_ATTEMPT_CURRENCY = currency;
        if (currency == Currency.CASH)
        {
            if (amount < CashPack1)
            {
                Purchase_Cash1();
            }
            else if (amount < CashPack2)
            {
                Purchase_Cash2();
            }
            else if (amount < CashPack3)
            {
                Purchase_Cash3();
            }
            else if (amount < CashPack4)
            {
                Purchase_Cash4();
            }
            else if (amount < CashPack5)
            {
                Purchase_Cash5();
            }
            else
            {
                Purchase_Cash6();
            }
        }
        else
        {
            if (amount < GoldPack1)
            {
                Purchase_Gold1();
            }
            else if (amount < GoldPack2)
            {
                Purchase_Gold2();
            }
            else if (amount < GoldPack3)
            {
                Purchase_Gold3();
            }
            else if (amount < GoldPack4)
            {
                Purchase_Gold4();
            }
            else if (amount < GoldPack5)
            {
                Purchase_Gold5();
            }
            else
            {
                Purchase_Gold6();
            }
        }
    }

    #endregion

    #region Itunes IAP Methods



    void purchaseFailureEvent_iOS(string productID)
    {
        Debug.Log("IOS: ******Store purchase fail");
    }

    #endregion

    /// <summary>
    /// CASH is the starting value of LAST_PURCHASE_ATTEMPT_CURRENCY and the only value
    /// PurchaseCurrency tests for.
    /// </summary>
    public enum Currency
    {
        GOLD,
        CASH
    }

}
