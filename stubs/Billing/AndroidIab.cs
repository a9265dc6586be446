// Stand-in for the Google Play billing plugin (AndroidIab, Purchase, IabResult, IabInventory): answers unpaid, holds no purchases.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidIab
{
    static bool _paidForTest;
    static int _orders;
    static readonly Dictionary<string, Purchase> _owned = new Dictionary<string, Purchase>();

    /// <summary>Test-only (the game never calls it): while true a purchase flow answers paid and the
    /// purchase is owned until consumed; false forgets the owned purchases.</summary>
    internal static void SetPaidForTest(bool paid)
    {
        _paidForTest = paid;
        if (!paid)
        {
            _owned.Clear();
        }
    }

    public static void Init(string publicKey)
    {
        Print("Init(" + publicKey + ")");
    }

    public static void StartSetup(Action<IabResult> callback)
    {
        Print("StartSetup()");
        // Answers success at once, inside the call; the real plugin reports setup later and can
        // fail where billing is unavailable, so a caller's failure branch never runs here.
        callback(new IabResult(0, "Setup successful."));
    }

    public static void LaunchPurchaseFlow(string sku, int requestCode, Action<IabResult, Purchase> callback, string payload)
    {
        Print("LaunchPurchaseFlow(" + sku + ", " + requestCode + ", " + payload + ")");
        // No store screen is shown: unless SetPaidForTest(true) was called, every flow ends as a
        // user cancel.
        if (!_paidForTest)
        {
            callback(new IabResult(-1005, "User canceled."), null);
            return;
        }
        if (_owned.ContainsKey(sku))
        {
            callback(new IabResult(7, "Unable to buy item: item already owned."), null);
            return;
        }
        string json = "{\"orderId\":\"test-order-" + (++_orders) + "\",\"productId\":\"" + sku
            + "\",\"purchaseState\":0,\"developerPayload\":\"" + payload + "\"}";
        Purchase purchase = new Purchase(sku, json, "test-signature");
        _owned[sku] = purchase;
        callback(new IabResult(0, "Success"), purchase);
    }

    public static void QueryInventoryAsync(Action<IabResult, IabInventory> callback)
    {
        Print("QueryInventoryAsync()");
        callback(new IabResult(0, "Inventory refresh successful."), new IabInventory(new Dictionary<string, Purchase>(_owned)));
    }

    public static void ConsumeAsync(Purchase purchase, Action<Purchase, IabResult> callback)
    {
        Print("ConsumeAsync(" + purchase.sku + ")");
        callback(purchase, _owned.Remove(purchase.sku) ? new IabResult(0, "Successful consume of sku " + purchase.sku)
            : new IabResult(8, "Item not owned: " + purchase.sku));
    }

    static void Print(string call)
    {
        EngineHost.Output("AndroidIab." + call);
    }
}

public class IabResult
{
    readonly int _response;
    readonly string _message;

    public IabResult(int response, string message)
    {
        _response = response;
        _message = message;
    }

    public bool isSuccess { get { return _response == 0; } }

    public override string ToString()
    {
        return "IabResult: " + _message + " (response: " + _response + ")";
    }
}

public class IabInventory
{
    readonly Dictionary<string, Purchase> _purchases;

    public IabInventory(Dictionary<string, Purchase> purchases)
    {
        _purchases = purchases;
    }

    public bool HasPurchase(string sku)
    {
        return _purchases.ContainsKey(sku);
    }

    public Purchase GetPurchase(string sku)
    {
        Purchase purchase;
        return _purchases.TryGetValue(sku, out purchase) ? purchase : null;
    }
}

public class Purchase
{
    readonly string _json;
    readonly string _signature;

    public Purchase(string sku, string json, string signature)
    {
        this.sku = sku;
        _json = json;
        _signature = signature;
    }

    public string sku { get; private set; }

    public string GetOriginalJson()
    {
        return _json;
    }

    public string GetSignature()
    {
        return _signature;
    }
}
