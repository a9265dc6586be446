// Stand-in for the Amazon in-app purchase plugin (AmazonIab, AmazonReceipt): holds no purchases, prints the calls.
using System;
using UnityEngine;

public static class AmazonIab
{
    public static string userId;
    static Action<AmazonReceipt> _onPurchase;

    /// <summary>Test-only (the game never calls it): answers the purchase listener with a paid receipt.</summary>
    internal static void CompletePurchaseForTest(string receiptId)
    {
        if (_onPurchase != null)
        {
            _onPurchase(new AmazonReceipt { id = receiptId });
        }
    }

    public static void Init()
    {
        Print("Init()");
    }

    public static void SetPurchaseListener(Action<AmazonReceipt> onSuccess, Action<string> onFailure)
    {
        Print("SetPurchaseListener()");
        _onPurchase = onSuccess;
    }

    public static void SetGetUserDataListener(Action onSuccess, Action onFailure)
    {
        Print("SetGetUserDataListener()");
    }

    public static void SetPurchaseUpdateListener(Action<AmazonReceipt> onSuccess, Action onFailure)
    {
        Print("SetPurchaseUpdateListener()");
    }

    static void Print(string call)
    {
        EngineHost.Output("AmazonIab." + call);
    }
}

public class AmazonReceipt
{
    public string id;
}
