using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Receives Unity IAP callbacks. The store controller and extensions are static, so once one
/// instance has initialized, later instances skip InitializePurchasing.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    #region SIGNATURE

    public const string AndroidKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    #endregion

    [Header("IAP's Details")]
    public IAPData[] Iaps;

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


    private bool canMakePayments;


    [HideInInspector]
    public List<string> localPrices = new List<string>();

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < Iaps.Length; i++)
        {
            // Each product's Android key is overwritten with its iOS key, so one ID serves both
            // stores and is the ID used later for buying and for matching purchases.
            Iaps[i].StoreKeyAndroid = Iaps[i].StoreKeyIos;
        }

        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    void showSigninError()
    {
    }

    public void InitializePurchasing()
    {

        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Products are registered under StoreKeyAndroid; BuyIAP and onSucessFullValidation look
        // them up by that same ID.
        for (int i = 0; i < Iaps.Length; i++)
        {
            builder.AddProduct(Iaps[i].StoreKeyAndroid, Iaps[i].ProductType, new IDs
            {
                {Iaps[i].StoreKeyAndroid, GooglePlay.Name},
                {Iaps[i].StoreKeyIos, MacAppStore.Name}

            });
        }
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(AndroidKey);
        UnityPurchasing.Initialize(this, builder);

    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    private bool canMakePaymentsiOS()
    {
        if (!canMakePayments)
        {
            showSigninError();
        }
        return canMakePayments;
    }


    /// <summary>
    /// Prices are filled by position. This assumes the store lists products in the same order as
    /// Iaps; more store products than Iaps entries would throw out of range. It also needs
    /// m_StoreController to be set, which is why it is called from OnInitialized.
    /// </summary>
    public void getLocalPrizes()
    {
        int i = 0;
        localPrices.Clear();
        foreach (Product p in m_StoreController.products.all)
        {
            localPrices.Add(p.metadata.localizedPriceString);
            Iaps[i].Price = p.metadata.localizedPriceString;
            i++;
        }

    }
    void BuyProductID(string productId)
    {
        Debug.Log("Buying product " + productId);

        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);
            // An unknown or unavailable product ID is ignored without any callback.
            if (product != null && product.availableToPurchase)
            {
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
            }

        }
        else
        {
            showSigninError();
        }
    }
    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
          Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
        }
    }

    /// <summary>
    /// Both references are set before the prices are read, because product metadata is only filled
    /// once initialization succeeds.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        extensions.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) =>
        {
        });
        getLocalPrizes();
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }


    /// <summary>
    /// Returning Complete tells the store not to deliver this purchase again. That holds even when
    /// ValidatePurchase catches an IAPSecurityException and unlocks nothing.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Product product = args.purchasedProduct;
        Debug.Log("IAP    calledback from store to ProcessPurchase! --> " + product.definition.id);
        Debug.Log("IAP    being careful to use the store-specific for verification: " + product.definition.storeSpecificId);
        
        ValidatePurchase(product);

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }



    /// <summary>
    /// index must be a valid position in Iaps.
    /// </summary>
    public void BuyIAP(int index)
    {
        BuyProductID(Iaps[index].StoreKeyAndroid);
    }
    public void Restore()
    {
        RestorePurchases();
    }

    /// <summary>
    /// The receipt is checked against the Google Play and Apple tangle data and
    /// Application.identifier. Only IAPSecurityException is caught; any other exception reaches
    /// ProcessPurchase.
    /// </summary>
    private void ValidatePurchase(Product _product)
    {
        Debug.Log("IAP    PurchaseSUCCESSFUL .... next up verify");

        // Choose the platform(s) the receipt should be validated for.
        var googlePlayTangleData = GooglePlayTangle.Data();
        var appleTangleData = AppleTangle.Data();

        // Prepare the validator with the secrets we prepared in the Editor
        // obfuscation window.

        var _Validator = new CrossPlatformValidator(googlePlayTangleData,
                                                    appleTangleData, Application.identifier);
        try
        {
            
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var _Results = _Validator.Validate(_product.receipt);

            Debug.Log("IAP    Receipt is valid...");
            bool isConsumable = false;
            isConsumable = true;
            if (isConsumable)
            {
                Debug.Log("IAP ANDROID ... no need for further checking.");
                onSucessFullValidation(_product);

            }
            else
            {
                string restoreProductID = _product.definition.storeSpecificId;
                int i = 0;

                foreach (IPurchaseReceipt productReceipt in _Results)
                {
                    if (productReceipt.productID != restoreProductID)
                    {
                        continue;
                    }
                    if (_product.definition.type == ProductType.Consumable)
                    {
                        string key = productReceipt.transactionID;
                        if (PlayerPrefs.HasKey(key))
                        {
                            continue;
                        }
                        PlayerPrefs.SetInt(key, 1);
                        PlayerPrefs.Save();
                        onSucessFullValidation(_product);
                        break;
                    }
                    else if (_product.definition.type == ProductType.NonConsumable)
                    {
                        onSucessFullValidation(_product);
                        break;
                    }
                    i++;
                }

            }

        }
        catch (IAPSecurityException)
        {
            Debug.Log("IAP    Invalid receipt, not unlocking content");
            return;
        }

    }



    /// <summary>
    /// The match uses ordinal comparison, so case must match exactly. If several Iaps entries share
    /// the ID, each one fires its event and analytics call.
    /// </summary>
    void onSucessFullValidation(Product _product)
    {
        for (int i = 0; i < Iaps.Length; i++)
        {
            if (string.Equals(_product.definition.id, Iaps[i].StoreKeyAndroid, System.StringComparison.Ordinal))
            {
                Iaps[i].SuccessEvent.Invoke();
                // The price is cast to int, which drops the fraction: 4.99 is reported as 4.
                GAManager.instance.BussinessEvent(_product.metadata.isoCurrencyCode, (int)_product.metadata.localizedPrice, Iaps[i].Name, _product.definition.id, "Pile",
                    GetReceipt(_product), GetSignature(_product));
            }
        }

    }

    /// <summary>
    /// Expects the Google Play receipt shape: a JSON object with Store and Payload, where Payload
    /// is itself JSON holding json and signature. A missing key throws KeyNotFoundException.
    /// </summary>
    private string GetSignature(Product _product)
    {
        string receipt = _product.receipt;
        var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);

        if (receipt_wrapper == null)
        {
            throw new InvalidReceiptDataException();
        }

        var store = (string)receipt_wrapper["Store"];
        var payload = (string)receipt_wrapper["Payload"];

        var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
        var payload_json = (string)payload_wrapper["json"];
        var payload_sig = (string)payload_wrapper["signature"];
        return payload_sig;
    }

    /// <summary>
    /// Parses the receipt the same way as GetSignature, but returns the signed purchase data
    /// instead of the signature.
    /// </summary>
    private string GetReceipt(Product _product)
    {
        string receipt = _product.receipt;
        var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);

        if (receipt_wrapper == null)
        {
            throw new InvalidReceiptDataException();
        }

        var store = (string)receipt_wrapper["Store"];
        var payload = (string)receipt_wrapper["Payload"];

        var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
        var payload_json = (string)payload_wrapper["json"];
        var payload_sig = (string)payload_wrapper["signature"];
        return payload_json;
    }
}
