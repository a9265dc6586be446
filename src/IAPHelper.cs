/*
 * Runs in-app purchases for the Google Play and Amazon stores and grants the bought goods once a
 * remote server accepts the receipt. Setup initialises the Google Play store and flags _isSetup
 * when it succeeds. LaunchPurchase starts the store flow, then ProcessPurchaseVerify sends the
 * receipt to the verify server, consumes the purchase when it is accepted, grants the reward
 * through NotifyPurchaseDone and BuySuccess, and finally reports the consumption.
 * ConsumeCachedItems replays that same verification for purchases the store still lists as owned,
 * while Amazon receipts go through NetworkCenter via the listeners that AmazonSetListenrs
 * installs. Which goods are granted depends only on the shared static _payIndex set beforehand
 * through SetGemsID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

using com.lantevan.shop;
using com.lantevan.iap;

public class IAPHelper
{
    /// <summary>
    /// Passed unchanged to AndroidIab.Init in Setup.
    /// </summary>
    const string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// Base address of the verify server, read from the IAP_VERIFY_URL environment variable on
    /// every access with a built-in fallback. It must end in a slash, because paths such as
    /// "buy/&lt;json&gt;/&lt;signature&gt;" are appended to it directly.
    /// </summary>
    static string ssUri { get { return Environment.GetEnvironmentVariable("IAP_VERIFY_URL") ?? "http://iap-verify.example:8181/"; } }

    /// <summary>
    /// Catalogue position of the product being bought, written by SetGemsID and read by BuySuccess
    /// when the reward is granted. 0-5 are diamond packs, 6-11 are coin packs and 12-16 are
    /// bundles, matching the layout of iapEvent.
    /// </summary>
    private static int _payIndex;
    /// <summary>
    /// Set from the StartSetup callback; RoutineConsumeCachedItems keeps waiting for as long as
    /// this is false.
    /// </summary>
    private static bool _isSetup = false;
    private static List<string> _orderIds = new List<string>();

    /// <summary>
    /// Store product ids scanned by the cached-purchase check; their positions follow the same
    /// diamond, coin and package ranges that BuySuccess uses.
    /// </summary>
    public static string[] iapEvent = new string[]{
        "zet_buy_diamon_0",
        "zet_buy_diamon_1",
        "zet_buy_diamon_2",
        "zet_buy_diamon_3",
        "zet_buy_diamon_4",
        "zet_buy_diamon_5",
        "zet_buy_coin_0",
        "zet_buy_coin_1",
        "zet_buy_coin_2",
        "zet_buy_coin_3",
        "zet_buy_coin_4",
        "zet_buy_coin_5",
        "zet_buy_package_0",
        "zet_buy_package_1",
        "zet_buy_package_2",
        "zet_buy_package_3",
        "zet_buy_package_4",
    };
   
    /// <summary>
    /// Raised after the goods for a verified purchase have been granted.
    /// </summary>
    public static event Action onPurchaseDone;
    /// <summary>
    /// Call this with the product's catalogue position before the purchase completes, since the
    /// reward is chosen from this value and not from the store receipt.
    /// </summary>
    public static void SetGemsID(int gemsIndex)
    {
        _payIndex = gemsIndex;
    }

    public static void Setup()
    {
        Log.Error("iap helper setup:  ");
        // Init receives the key first; StartSetup then runs asynchronously, so _isSetup stays
        // false until its callback reports success.
        AndroidIab.Init(publicKey);
        AndroidIab.StartSetup(res => {
            _isSetup = res.isSuccess;
            Log.Error("iap helper setup:success  :  " + _isSetup);
        });
    }
   
    public static void AmazonInit()
    {
        AmazonIab.Init ();
        AmazonSetListenrs ();
    }

    /// <summary>
    /// Does nothing when verification failed. Otherwise it grants the goods for _payIndex and only
    /// then notifies onPurchaseDone subscribers, so listeners see the updated resources.
    /// </summary>
    public static void NotifyPurchaseDone(bool purchase)
    {
        if (!purchase)
            return;

        Debug.LogError("google iap item:  " + _payIndex);
        BuySuccess();
        if(onPurchaseDone != null)
        {
            onPurchaseDone();
        }
       
    }

    public static void AmazonSetListenrs ()
    {
        // Amazon purchases send the receipt id and the current Amazon user id to NetworkCenter as
        // a one-element list; the first entry of the response's Valid list decides whether goods
        // are granted.
        AmazonIab.SetPurchaseListener (receipt => {
            Log.Error("amazon purchase success");
            VVerifyAmazon verify = new VVerifyAmazon();
            verify.ReciptID = receipt.id;
            Log.Error("amazon user id:  " + AmazonIab.userId);
            verify.UserID = AmazonIab.userId;
            List<VVerifyAmazon> list = new List<VVerifyAmazon>();
            list.Add(verify);
            NetworkCenter.VerifyConsumeAmazon(list, (obj) => { 
                Log.Error("amazon purchage response");
                NotifyPurchaseDone(obj.Valid[0]); 
            });
        }, errorCode => {

        });
        AmazonIab.SetGetUserDataListener (() => {
            Log.Error("get user data success");
        }, () => {

        });
        // Receipts reported through the purchase-update listener are sent with their id in the
        // Signature field, and the first Valid entry decides the reward.
        AmazonIab.SetPurchaseUpdateListener (receipt => {
            VerifyPara para = new VerifyPara();
            para.Signature = receipt.id;
            List<VerifyPara> paras = new List<VerifyPara>();
            paras.Add(para);
            NetworkCenter.VerifyConsume(paras, resp => {
                NotifyPurchaseDone(resp.Valid[0]);
            });

        }, () => {
            
        });
    }

        
    /// <summary>
    /// Only store errors containing "already owned" produce a message window; any other text,
    /// including the empty default, shows nothing.
    /// </summary>
    private static void ShowInvaildPurchase(string error = "")
    {
        
        if (error.Contains("already owned"))
        {
            ConfirmWindow.GetInstance().ShowOptionalWindow("Payment has problem.Back into the game, you will get already purchase gems", null, null, null);     
        }
                               
    }


    /// <summary>
    /// The escaped original JSON and signature form the request path, for example ssUri + "buy/" +
    /// json + "/" + signature. Only a response whose result field is true leads to consumption. A
    /// false result leaves the purchase unconsumed in the store, where the next inventory scan can
    /// find it again.
    /// </summary>
    static IEnumerator ProcessPurchaseVerify(Purchase purchase)
    {
        string st = WWW.EscapeURL(purchase.GetSignature());
        string sd = WWW.EscapeURL(purchase.GetOriginalJson());
        string uri = ssUri + "buy/" + sd + "/" + st;            
        WWW www = new WWW(uri);            
        yield return www;
        JSONObject obj = new JSONObject(www.text, -2, false, false);
        Debug.LogError("iap purchase : " + www.text);
        if (obj.GetField("result") && obj.GetField("result").b)
        {
            AndroidIab.ConsumeAsync(purchase, (pur, consumeResult) => {
                Debug.Log(consumeResult);
                if (!consumeResult.isSuccess)
                {
                    DataAnalysis.PayFailed(consumeResult.ToString());      
                }
                else
                {
                    // The reward is granted first, then the consumption is reported to the server;
                    // the outcome of that report does not affect the granted goods.
                    NotifyPurchaseDone(true);
                    MainThreadRunner.RunCoroutine(ProcessConsumeVerify(purchase));    
                }
            });
        }
    }

    /// <summary>
    /// Uses the same request shape as the buy check, but with the "used/" path.
    /// </summary>
    static IEnumerator ProcessConsumeVerify(Purchase purchase)
    {
        string st = WWW.EscapeURL(purchase.GetSignature());
        string sd = WWW.EscapeURL(purchase.GetOriginalJson());
        string uri = ssUri + "used/" + sd + "/" + st;           
        WWW www = new WWW(uri);            
        yield return www;
        JSONObject obj = new JSONObject(www.text, -2, false, false);
        Debug.LogError("iap consume : " + www.text);
        if (obj.GetField("result").b)
        {
            
        }
    }
    
    static void ShowNotSupport()
    {
        ConfirmWindow.GetInstance().ShowConfirmWindow("Failed to Setup Goole Play InApp Purchase.", null);
    }

    /// <summary>
    /// Starts the Google Play purchase flow with request code 10001 and the payload string shown. A
    /// successful result hands the purchase to ProcessPurchaseVerify on the main thread through
    /// MainThreadRunner.
    /// </summary>
    public static void LaunchPurchase(string productedId)
    {
        try
        {
            AndroidIab.LaunchPurchaseFlow(productedId, 10001, (result, purchase) =>
            {        
                // A null result falls through to the else branch and is treated like success.
                if (result != null && !result.isSuccess)
                {
                   
                    DataAnalysis.PayFailed(result.ToString());         
                    ShowInvaildPurchase(result.ToString());
                }
                else
                {
                    try
                    {
                        MainThreadRunner.RunCoroutine(ProcessPurchaseVerify(purchase));
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
               
                }
            }, "zombieonline");
        }
        catch
        {
        }
    }

    static IEnumerator dos2s(Purchase purchase, bool isBuy)
    {
        string st = WWW.EscapeURL(purchase.GetSignature());
        string sd = WWW.EscapeURL(purchase.GetOriginalJson());
        string uri = ssUri + (isBuy ? "buy/" : "used/") + sd + "/" + st;
        WWW www = new WWW(uri);
        yield return www;
        JSONObject obj = new JSONObject(www.text, -2, false, false);
        Debug.LogError("result:   " + obj.GetField("result").b);
        foreach (var dd in www.responseHeaders.Keys)
        {
            Debug.LogError("key:   " + dd + "   value:    " + www.responseHeaders[dd]);
        }
    }

    /// <summary>
    /// Picks the reward from _payIndex. For 0-5 and 6-11 the row is _payIndex % 6 of gemsData or
    /// coinsData, so index 8 gives coinsData[2,0] coins. Indices 12-16 are bundles that record the
    /// purchase in PlayerPrefControler, hide the starter pack, refresh their UI slot and save
    /// prefs. An index of 17 or more grants nothing but is still reported to DataAnalysis.
    /// </summary>
    static void BuySuccess()
    {
        TipsWordsView.GetInstance().Show("Buy success!", TipsColor.Golden);
        Debug.LogError("iap :   payindex:   " + _payIndex);
        CommodityType type = CommodityType.Coin;
        if (_payIndex < 6)
        {
            type = CommodityType.Diamond;
            UserInformation.AddResource(type, (int)(ConstantData.gemsData[_payIndex % 6, 0]));
        }
        else if (_payIndex < 12)
        {
            type = CommodityType.Coin;
            UserInformation.AddResource(type, (int)(ConstantData.coinsData[_payIndex % 6, 0]));
        }
        else if(_payIndex == 12 || _payIndex == 13)
        {
            type = CommodityType.Props;
            UserInformation.AddResource (CommodityType.Coin, 2500);
            UserInformation.AddResource (CommodityType.Diamond, 80);
            // A gun the player already owns is converted into a fixed number of diamonds instead
            // of being added again.
            if (UserInformation.gunList.ContainsKey (101102)) {
                UserInformation.AddResource (CommodityType.Diamond, 60);
            } else {
                UserInformation.AddGun (101102);
            }
            // buyPackage records the bundle tier bought (1, 2 or 3). It and packageAppearDay are
            // set before SavePrefs, so the saved prefs include both.
            PlayerPrefControler.buyPackage = 1;
            StarterPackControl.Hide ();
            PlayerPrefControler.packageAppearDay = 0;
            CommonUIControler.RefreshPackage (0);
			PlayerPrefControler.SavePrefs();
        }
        else if (_payIndex == 14) {
            type = CommodityType.Props;
            if (UserInformation.gunList.ContainsKey (112202)) {
                UserInformation.AddResource (CommodityType.Diamond, 480);
            } else {
                UserInformation.AddGun (112202);
            }
            if (UserInformation.gunList.ContainsKey (122401)) {
                UserInformation.AddResource (CommodityType.Diamond, 225);
            } else {
                UserInformation.AddGun (122401);
            }
            PlayerPrefControler.buyPackage = 2;
            StarterPackControl.Hide ();
            PlayerPrefControler.packageAppearDay = 0;
            CommonUIControler.RefreshPackage (1);
			PlayerPrefControler.SavePrefs();
        } else if (_payIndex == 15) {
            type = CommodityType.Props;
            if (UserInformation.gunList.ContainsKey (141102)) {
                UserInformation.AddResource (CommodityType.Diamond, 3200);
            } else {
                UserInformation.AddGun (141102);
            }
            if (UserInformation.gunList.ContainsKey (132202)) {
                UserInformation.AddResource (CommodityType.Diamond, 1900);
            } else {
                UserInformation.AddGun (132202);
            }
            PlayerPrefControler.buyPackage = 3;
            StarterPackControl.Hide ();
            PlayerPrefControler.packageAppearDay = 0;
            CommonUIControler.RefreshPackage (2);
			PlayerPrefControler.SavePrefs();
        } else if (_payIndex == 16) {
            UserInformation.AddResource (CommodityType.Coin, 8000);
            UserInformation.AddResource (CommodityType.Diamond, 480);
            StarterPackControl.Hide ();
            // The resource bundle uses its own buyResourcePackage flag instead of buyPackage.
            PlayerPrefControler.buyResourcePackage = 1;
            PlayerPrefControler.packageAppearDay = 0;
            CommonUIControler.RefreshPackage (3);
			PlayerPrefControler.SavePrefs();
        }
        DataAnalysis.IAPFinish(_payIndex);
    }

    /// <summary>
    /// Waits one frame at a time until Google Play setup has succeeded, then queries the inventory.
    /// For every iapEvent id the store reports as owned, it starts the same verify, consume and
    /// reward routine used for a fresh purchase. A failed query only logs, and an exception while
    /// checking one id is swallowed so the scan moves on to the next.
    /// </summary>
    static IEnumerator RoutineConsumeCachedItems()
    {
        while(!_isSetup) {
            yield return 0;
        }

        AndroidIab.QueryInventoryAsync((result, inv) => {
            Debug.LogError("google iap test:  2:  " + result);
            if (result != null && !result.isSuccess)
            {
                Debug.LogError(result.ToString());
                return;
            }
            List<VerifyPara> paras = new List<VerifyPara>();
            List<Purchase> purchaseList = new List<Purchase>();
            Log.Error("inv is null:   ");
            for (int i = 0; i < iapEvent.Length; i++)
            {           
                try
                {
                    Log.Error("inv.HasPurchase(iapEvent[i]):   " + inv.HasPurchase(iapEvent[i]) + "  iap:   " + iapEvent[i] + "    inv.GetPurchase(iapEvent[i]:   " + inv.GetPurchase(iapEvent[i]));
                    if (inv != null && inv.HasPurchase(iapEvent[i]))
                    {
                        Purchase purchase = inv.GetPurchase(iapEvent[i]);
                        purchaseList.Add(purchase);
                    }
                }
                catch
                {

                }
           }
            Debug.LogError("iap purchaseList count:  " + purchaseList.Count);
            for (int i = 0; i < purchaseList.Count; i++)
            {
                MainThreadRunner.RunCoroutine(ProcessPurchaseVerify(purchaseList[i]));
            }

        });
    }

    /// <summary>
    /// Starts the cached-purchase scan as a coroutine through MainThreadRunner.
    /// </summary>
    public static void ConsumeCachedItems()
    {
        MainThreadRunner.RunCoroutine(RoutineConsumeCachedItems());
    }

}
