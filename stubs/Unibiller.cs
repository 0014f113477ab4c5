// Stand-in for the Unibill billing service: it never takes payment. A purchase stays unpaid unless a
// test completes it with its own call to CompletePendingPurchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id { get; set; }
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem { get; set; }
}

public static class Unibiller
{
    static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();
    static PurchasableItem pending;

    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<UnibillState> onBillerReady;

    public static void Initialise() { Debug.Log("Unibiller.Initialise"); }

    public static int GetPurchaseCount(string id)
    {
        int count;
        return purchases.TryGetValue(id, out count) ? count : 0;
    }

    public static void initiatePurchase(PurchasableItem item)
    {
        pending = item;
        Debug.Log("Unibiller.initiatePurchase " + item.Id + ": unpaid");
    }

    /// <summary>For tests only: completes the purchase last started.</summary>
    public static void CompletePendingPurchase()
    {
        purchases[pending.Id] = GetPurchaseCount(pending.Id) + 1;
        if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = pending });
    }
}
