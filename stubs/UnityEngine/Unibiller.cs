// Stand-in for the Unibill store plug-in. The store answers unpaid: a purchase the game starts is reported
// cancelled; only a test's own call to completePurchaseForTest makes one succeed. Events fire on the caller's thread.
using System;
using UnityEngine;

public enum UnibillState
{
    SUCCESS,
    SUCCESS_WITH_ERRORS,
    CRITICAL_ERROR
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;

    /// <summary>The product id of a completed purchase.</summary>
    public static event Action<string> onPurchaseComplete;

    public static event Action<string> onPurchaseCancelled;

    public static event Action<bool> onTransactionsRestored;

    public static void Initialise()
    {
        onBillerReady?.Invoke(UnibillState.SUCCESS);
    }

    public static void clearTransactions()
    {
    }

    public static void initiatePurchase(string purchasableId, string developerPayload)
    {
        Console.WriteLine("[store] purchase " + purchasableId + ": not paid");
        onPurchaseCancelled?.Invoke(purchasableId);
    }

    /// <summary>Nothing was bought on this stand-in, so nothing is restored.</summary>
    public static void restoreTransactions()
    {
        onTransactionsRestored?.Invoke(true);
    }

    /// <summary>For tests only: the store reports the product as bought (on the main thread's lock).</summary>
    public static void completePurchaseForTest(string purchasableId)
    {
        lock (PlayerLoop.sync)
        {
            onPurchaseComplete?.Invoke(purchasableId);
        }
    }
}
