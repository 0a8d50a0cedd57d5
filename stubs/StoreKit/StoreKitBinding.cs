// Stands in for the StoreKit (iOS in-app purchase) plugin: every purchase fails unpaid and a restore finds
// nothing; only a test may set testPurchaseSucceeds.
using UnityEngine;

public delegate void OnStoreKitPurchaseProductSuccessCallback(string productIdentifier, string receipt, int quantity);
public delegate void OnStoreKitPurchaseProductFailedCallback(string error);

public class StoreKitBinding : MonoBehaviour
{
    /// <summary>Set only by tests: the next purchases succeed instead of failing unpaid.</summary>
    public static bool testPurchaseSucceeds;

    /// <summary>Payments are allowed, so a purchase goes ahead and fails through its failure callback.</summary>
    public static bool canMakePayments() { return true; }

    public static void purchaseProduct(string productIdentifier, int quantity,
        OnStoreKitPurchaseProductSuccessCallback success, OnStoreKitPurchaseProductFailedCallback failed)
    {
        if (testPurchaseSucceeds)
        {
            if (success != null) success(productIdentifier, "", quantity);
        }
        else if (failed != null) failed("unpaid");
    }

    /// <summary>No earlier purchase to restore: the failure callback says so.</summary>
    public static void restoreCompletedTransactions(
        OnStoreKitPurchaseProductSuccessCallback restored, OnStoreKitPurchaseProductFailedCallback failed)
    {
        if (failed != null) failed("nothing to restore");
    }
}

public class StoreKitManager : MonoBehaviour { }

public class StoreKitProduct { }
