// Stand-in for the game's in-app billing (not the real store): every purchase answers unpaid and
// grants nothing, unless a test has called SetPaidForTest(true).
using System;
using UnityEngine;

public static class IabController
{
    /// <summary>
    /// Run after a paid purchase; each sales screen sets its own before calling Purchase.
    /// </summary>
    public static Action purchaseSuccessAct;

    /// <summary>
    /// Set by the sales screens before Purchase (1 for the one-time gem sale, else 0).
    /// </summary>
    public static int saleAmount;

    /// <summary>
    /// Run first after a paid purchase with (type, index): the game keeps its payment record here.
    /// </summary>
    public static Action<string, int> paidAct;

    private static bool paid = false;

    /// <summary>
    /// Only tests call this: true makes the next purchases paid until set back to false.
    /// </summary>
    public static void SetPaidForTest(bool isPaid)
    {
        paid = isPaid;
    }

    public static void Purchase(string type, int index)
    {
        if (!paid)
        {
            Debug.Log("[Iab] Purchase(" + type + ", " + index + ") saleAmount " + saleAmount + ": unpaid");
            return;
        }
        Debug.Log("[Iab] Purchase(" + type + ", " + index + ") saleAmount " + saleAmount + ": paid");
        if (paidAct != null)
            paidAct(type, index);
        if (purchaseSuccessAct != null)
            purchaseSuccessAct();
    }
}
