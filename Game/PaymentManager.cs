using System;
using UnityEngine;

/// <summary>
/// The game's billing: it lives through every scene, tells onResult once its billing SDK is ready
/// (AldeniaManager starts the publisher SDK then), and buys through the app store's billing
/// (StoreKitBinding). A bought item is added to the inventory before the callback is told.
/// </summary>
public class PaymentManager : MonoBehaviour
{
    public static PaymentManager instance;

    /// <summary>Told once the billing SDK is ready.</summary>
    public static Action onResult;

    /// <summary>The billing SDK's client.</summary>
    public StoreKitClient paymentSdk = new StoreKitClient();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (onResult != null)
            onResult();
    }

    /// <summary>
    /// Buys count of item itemId as the product payId (a pay config id or a PayCodes request
    /// code); callback gets whether it was paid, the item and the count.
    /// </summary>
    public void StartBuyItem(int payId, int itemId, int count, Action<bool, int, int> callback)
    {
        StoreKitBinding.purchaseProduct(payId.ToString(), 1,
            (productIdentifier, receipt, quantity) =>
            {
                if (count > 0)
                    ItemManager.instance.AddItem(itemId, count);
                if (callback != null) callback(true, itemId, count);
            },
            error =>
            {
                Debug.Log("PaymentManager: " + payId + " not paid: " + error);
                if (callback != null) callback(false, itemId, count);
            });
    }
}
