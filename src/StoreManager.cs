/*
 * Sells six consumable coin packs through Unity IAP and credits the bought coins to the game's
 * total. Awake registers the product IDs and starts asynchronous initialization, and OnInitialized
 * then stores the controller and caches each pack's localized price, description and title for the
 * UI. A pack button calls its IAP_CoinPackN_Pressed method, which goes through Initiate_Purchase.
 * The store answers in ProcessPurchase or OnPurchaseFailed, and both clear the in-progress flag.
 * ProcessPurchase checks receipts on Google Play and Apple platforms, then adds coins parsed from
 * the cached description and plays a coin animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;

public class StoreManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Awake to the most recently awoken StoreManager, so other scripts reach the store
    /// through this static reference.
    /// </summary>
    public static StoreManager instance = null;
    [HideInInspector] public string IAP_productId1 = "com.zarnaagames.coinspack25000";
    [HideInInspector] public string IAP_productId2 = "com.zarnaagames.coinspack40000";
    [HideInInspector] public string IAP_productId3 = "com.zarnaagames.coinspack60000";
    [HideInInspector] public string IAP_productId4 = "com.zarnaagames.coinspack80000";
    [HideInInspector] public string IAP_productId5 = "com.zarnaagames.coinspack100000";
    [HideInInspector] public string IAP_productId6 = "com.zarnaagames.coinspack200000";

    /// <summary>
    /// Becomes true only at the end of OnInitialized, after the controller and all cached product
    /// texts are set. It stays false if OnInitializeFailed is called instead.
    /// </summary>
    [HideInInspector]
    public bool isInitialised = false;
    /// <summary>
    /// Localized price strings filled in OnInitialized; they stay null until the store has
    /// initialized.
    /// </summary>
    [HideInInspector] public string iap_CoinPack1_Cost;
    [HideInInspector] public string iap_CoinPack2_Cost;
    [HideInInspector] public string iap_CoinPack3_Cost;
    [HideInInspector] public string iap_CoinPack4_Cost;
    [HideInInspector] public string iap_CoinPack5_Cost;
    [HideInInspector] public string iap_CoinPack6_Cost;

    /// <summary>
    /// Localized descriptions. ProcessPurchase parses the matching one with int.Parse to get the
    /// coin count, so each must hold only an integer such as "500".
    /// </summary>
    [HideInInspector] public string iap_CoinPack1_Description;
    [HideInInspector] public string iap_CoinPack2_Description;
    [HideInInspector] public string iap_CoinPack3_Description;
    [HideInInspector] public string iap_CoinPack4_Description;
    [HideInInspector] public string iap_CoinPack5_Description;
    [HideInInspector] public string iap_CoinPack6_Description;

    [HideInInspector] public string iap_CoinPack1_Title;
    [HideInInspector] public string iap_CoinPack2_Title;
    [HideInInspector] public string iap_CoinPack3_Title;
    [HideInInspector] public string iap_CoinPack4_Title;
    [HideInInspector] public string iap_CoinPack5_Title;
    [HideInInspector] public string iap_CoinPack6_Title;

    /// <summary>
    /// Set only in OnInitialized. Initiate_Purchase dereferences it, so purchases need
    /// OnInitialized to have run first.
    /// </summary>
    IStoreController m_Controller;
    IAppleExtensions m_AppleExtensions;

    /// <summary>
    /// Positions into controller.products.all, used both to read cached metadata and to start
    /// purchases. Pack N here is whichever product sits at that position in the array, not a lookup
    /// by product ID.
    /// </summary>
    private const int iap_CoinPack1_Index = 0;
    private const int iap_CoinPack2_Index = 1;
    private const int iap_CoinPack3_Index = 2;
    private const int iap_CoinPack4_Index = 3;
    private const int iap_CoinPack5_Index = 4;
    private const int iap_CoinPack6_Index = 5;

    /// <summary>
    /// True only on Android with the Google Play store; ProcessPurchase uses it to decide whether a
    /// receipt is validated.
    /// </summary>
    private bool m_IsGooglePlayStoreSelected;
    private string m_LastTransationID;
    private string m_LastReceipt;
    private string m_CloudMoolahUserName;
    private bool m_IsLoggedIn;
    /// <summary>
    /// Blocks a second purchase from starting while one is pending. Initiate_Purchase sets it, and
    /// ProcessPurchase and OnPurchaseFailed clear it.
    /// </summary>
    private bool m_PurchaseInProgress;
    private Selectable m_InteractableSelectable;

    /// <summary>
    /// Built in Awake from the tangle data and the app identifier; ProcessPurchase uses it to check
    /// receipts.
    /// </summary>
    CrossPlatformValidator validator;

    private int totalLevelCoinsMultiplier;



    void Awake()
    {
        instance = this;

        StandardPurchasingModule module = StandardPurchasingModule.Instance();

            var builder = ConfigurationBuilder.Instance(module);

            builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

            m_IsGooglePlayStoreSelected =
                Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay;


            // All six IDs are registered as consumables, so each pack can be bought repeatedly.
            builder.AddProduct(IAP_productId1, ProductType.Consumable);
            builder.AddProduct(IAP_productId2, ProductType.Consumable);
            builder.AddProduct(IAP_productId3, ProductType.Consumable);
            builder.AddProduct(IAP_productId4, ProductType.Consumable);
            builder.AddProduct(IAP_productId5, ProductType.Consumable);
            builder.AddProduct(IAP_productId6, ProductType.Consumable);

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

            UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Called by Unity IAP once setup succeeds. It registers OnDeferred for Apple's deferred
    /// purchases and logs every product available to purchase. It then copies the metadata of the
    /// first six products into the cached fields before setting isInitialised, so UI reading those
    /// fields should wait for that flag.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Debug.LogError("Available items:");
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.transactionID,
                        item.receipt
                    }));
            }
        }

        // Cached by position through the index constants, not by product ID. With fewer than six
        // products the indexing throws here, and isInitialised stays false.
        iap_CoinPack1_Cost = controller.products.all[iap_CoinPack1_Index].metadata.localizedPriceString;
        iap_CoinPack2_Cost = controller.products.all[iap_CoinPack2_Index].metadata.localizedPriceString;
        iap_CoinPack3_Cost = controller.products.all[iap_CoinPack3_Index].metadata.localizedPriceString;
        iap_CoinPack4_Cost = controller.products.all[iap_CoinPack4_Index].metadata.localizedPriceString;
        iap_CoinPack5_Cost = controller.products.all[iap_CoinPack5_Index].metadata.localizedPriceString;
        iap_CoinPack6_Cost = controller.products.all[iap_CoinPack6_Index].metadata.localizedPriceString;

        iap_CoinPack1_Description = controller.products.all[iap_CoinPack1_Index].metadata.localizedDescription;
        iap_CoinPack2_Description = controller.products.all[iap_CoinPack2_Index].metadata.localizedDescription;
        iap_CoinPack3_Description = controller.products.all[iap_CoinPack3_Index].metadata.localizedDescription;
        iap_CoinPack4_Description = controller.products.all[iap_CoinPack4_Index].metadata.localizedDescription;
        iap_CoinPack5_Description = controller.products.all[iap_CoinPack5_Index].metadata.localizedDescription;
        iap_CoinPack6_Description = controller.products.all[iap_CoinPack6_Index].metadata.localizedDescription;

        iap_CoinPack1_Title = controller.products.all[iap_CoinPack1_Index].metadata.localizedTitle;
        iap_CoinPack2_Title = controller.products.all[iap_CoinPack2_Index].metadata.localizedTitle;
        iap_CoinPack3_Title = controller.products.all[iap_CoinPack3_Index].metadata.localizedTitle;
        iap_CoinPack4_Title = controller.products.all[iap_CoinPack4_Index].metadata.localizedTitle;
        iap_CoinPack5_Title = controller.products.all[iap_CoinPack5_Index].metadata.localizedTitle;
        iap_CoinPack6_Title = controller.products.all[iap_CoinPack6_Index].metadata.localizedTitle;


        isInitialised = true;
    }

    /// <summary>
    /// Records the transaction ID and receipt and frees the purchase guard before anything else, so
    /// a rejected receipt still lets the next purchase start.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        m_LastTransationID = e.purchasedProduct.transactionID;
        m_LastReceipt = e.purchasedProduct.receipt;
        m_PurchaseInProgress = false;

        // Receipts are validated only on Google Play and Apple platforms; elsewhere the code goes
        // straight to crediting coins.
        if (m_IsGooglePlayStoreSelected || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
        {
            try
            {
                // Validate throws IAPSecurityException for a receipt that fails the check. On
                // success, the loop below only logs fields of each receipt.
                IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);


                Debug.Log("Receipt is valid. Contents:");
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    Debug.Log(productReceipt.productID);
                    Debug.Log(productReceipt.purchaseDate);
                    Debug.Log(productReceipt.transactionID);

                    GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                    if (null != google)
                    {
                        Debug.Log(google.purchaseState);
                        Debug.Log(google.purchaseToken);
                    }

                    // For Apple receipts.
                    AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                    if (null != apple)
                    {
                        Debug.Log(apple.originalTransactionIdentifier);
                        Debug.Log(apple.subscriptionExpirationDate);
                        Debug.Log(apple.cancellationDate);
                        Debug.Log(apple.quantity);
                    }
                }
            }
            catch (IAPSecurityException)
            {
                Debug.Log("Invalid receipt, not unlocking content");

                GoogleAnalyticsV4.instance.LogEvent("IAPPurchased:Failed");

                return PurchaseProcessingResult.Complete;
            }
        }

        // Stays 0 when the product ID matches none of the six packs, so an unknown product still
        // logs analytics and plays the animation but adds no coins. For example, pack 2 with
        // description "500" yields 500.
        int coinsAmount = 0;

        // Ordinal comparison, so only an exact, case-sensitive ID match selects a pack.
        if (String.Equals(e.purchasedProduct.definition.id, IAP_productId1, StringComparison.Ordinal))
        {
            coinsAmount = int.Parse(iap_CoinPack1_Description);
        }
        else if (String.Equals(e.purchasedProduct.definition.id, IAP_productId2, StringComparison.Ordinal))
        {
            coinsAmount = int.Parse(iap_CoinPack2_Description);
        }
        else if (String.Equals(e.purchasedProduct.definition.id, IAP_productId3, StringComparison.Ordinal))
        {
            coinsAmount = int.Parse(iap_CoinPack3_Description);
        }
        else if (String.Equals(e.purchasedProduct.definition.id, IAP_productId4, StringComparison.Ordinal))
        {
            coinsAmount = int.Parse(iap_CoinPack4_Description);
        }
        else if (String.Equals(e.purchasedProduct.definition.id, IAP_productId5, StringComparison.Ordinal))
        {
            coinsAmount = int.Parse(iap_CoinPack5_Description);
        }
        else if (String.Equals(e.purchasedProduct.definition.id, IAP_productId6, StringComparison.Ordinal))
        {
            coinsAmount = int.Parse(iap_CoinPack6_Description);
        }

        GoogleAnalyticsV4.instance.LogEvent("IAPPurchased:" + e.purchasedProduct.definition.id);

        // Read-modify-write of the total through GeneralManager; for example, a total of 1000 plus
        // a 500-coin pack becomes 1500.
        GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + coinsAmount);
        EpicVictoryEffectsManager.instance.StartCoinFallingAnimation();
        // Returning Complete tells Unity IAP the consumable has been delivered, so no later
        // confirmation call is needed.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Store callback for a purchase that fails for reason r. It only logs and clears the guard so
    /// another pack can be bought, with no analytics event and no coin change.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);

        Debug.Log(r);
        m_PurchaseInProgress = false;
    }

    /// <summary>
    /// Called instead of OnInitialized when setup fails; isInitialised stays false and m_Controller
    /// stays null. Reasons other than the three listed get only the generic log line.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    /// <summary>
    /// Logs the same message whether success is true or false.
    /// </summary>
    void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    /// <summary>
    /// iOS Specific
    /// This is called when Ask to Buy is enabled for the device
    /// Use this method to withdraw purchasing or progress with continued purchasing 
    /// based on results of external user action.
    /// UI should not be blocked, instead show a 'waiting for approval' semi-transparent idicator 
    /// and continue with other aspects of the game.
    /// </summary>
    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    void OnEnable()
    {
    }


    // ***********  IAP Functions  *************


    public void Initiate_Purchase(int index)
    {
        if (m_PurchaseInProgress == true)
        {
            Debug.Log("Please wait, purchasing ...");
            return;
        }

        m_PurchaseInProgress = true;
        m_Controller.InitiatePurchase(m_Controller.products.all[index]);
    }

    /// <summary>
    /// Each pack handler starts the purchase and then logs an IAPPressed event. That event is sent
    /// even when Initiate_Purchase declined because another purchase was pending.
    /// </summary>
    public void IAP_CoinPack1_Pressed()
    {
        Debug.LogError("IAP_CoinPack1_Pressed");
        Initiate_Purchase(iap_CoinPack1_Index);
        GoogleAnalyticsV4.instance.LogEvent("IAPPressed:" + IAP_productId1);
    }

    public void IAP_CoinPack2_Pressed()
    {
        Initiate_Purchase(iap_CoinPack2_Index);
        GoogleAnalyticsV4.instance.LogEvent("IAPPressed:" + IAP_productId2);
    }

    public void IAP_CoinPack3_Pressed()
    {
        Initiate_Purchase(iap_CoinPack3_Index);
        GoogleAnalyticsV4.instance.LogEvent("IAPPressed:" + IAP_productId3);
    }

    public void IAP_CoinPack4_Pressed()
    {
        Initiate_Purchase(iap_CoinPack4_Index);
        GoogleAnalyticsV4.instance.LogEvent("IAPPressed:" + IAP_productId4);
    }

    public void IAP_CoinPack5_Pressed()
    {
        Initiate_Purchase(iap_CoinPack5_Index);
        GoogleAnalyticsV4.instance.LogEvent("IAPPressed:" + IAP_productId5);
    }

    public void IAP_CoinPack6_Pressed()
    {
        Initiate_Purchase(iap_CoinPack6_Index);
        GoogleAnalyticsV4.instance.LogEvent("IAPPressed:" + IAP_productId6);
    }


    // ***********  END OF IAP Functions  *************


    void Start()
    {
    }


}
