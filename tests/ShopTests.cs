/*
 * Checks the shop window: which tiles each page lists, how purchases change the starter-pack
 * tiles, and when a paid purchase grants goods. `OpenShop` applies prefs, then boots into Home and
 * shows the shop. `Tiles` and `Texts` flatten a page into its goods items and their visible text.
 * Purchases go through `IAPHelper` or the store test hooks. Verification and game-server calls go
 * to a loopback server that answers whatever `_answer` holds and logs each request in `Got`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static readonly List<string> Got = new List<string>();
    static string _answer;
    /// <summary>
    /// `_answer` is read at each request, so a test can change the reply between purchases.
    /// </summary>
    static readonly string Url = TestHost.Serve((path, body) => _answer, Got);

    // Home scene (bonus taken) after the prefs; opens the shop as its button does.
    static ShopWindowView OpenShop(Action prefs = null)
    {
        TestHost.Reset();
        UserInformation.hasGetBonus = true;
        // Prefs are applied before boot, so the shop is built from them.
        prefs?.Invoke();
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
        LoadingView.LoadLevelAsync(SceneType.Home);
        EngineHost.Run(0.2f);
        ShopWindowView.GetInstance().Show();
        EngineHost.Run(1f);
        return ShopWindowView.GetInstance();
    }

    static GoodsItem[] Tiles(UILandscapeList l) => Enumerable.Range(0, l.container.Count).Select(i => l.container[i].GetComponent<GoodsItem>()).ToArray();

    /// <summary>
    /// Each tile gives its title, its count only when the count is shown, and its price, joined by
    /// "|".
    /// </summary>
    static string Texts(UILandscapeList l) => string.Join("|", Tiles(l).Select(t => t.title.text + " " + (t.number.gameObject.activeSelf ? t.number.text + " " : "") + t.priceText.text));

    /// <summary>
    /// A press and release on the tile's button, then a second for it to react.
    /// </summary>
    static void TapTile(GoodsItem t)
    {
        Vector3 p = t.button.transform.position;
        TestHost.Touch(p, TouchPhase.Began);
        TestHost.Touch(p, TouchPhase.Ended);
        EngineHost.Run(1f);
    }

    // The loopback server (answering _answer), its requests forgotten.
    static string Listen()
    {
        lock (Got) Got.Clear();
        return Url;
    }

    [Fact]
    public void EachPageShowsItsTiles()
    {
        ShopWindowView shop = OpenShop();
        // The entrance page with no pack bought: the starter pack, two coin and gem offers, and
        // three tiles that open other pages.
        Assert.Equal("Starter Pack $ 1.99|Pile of Coins 6000 $ 9.99|Pile of Gems 600 $ 9.99|Packages BUY|More Coins BUY|More Gems BUY", Texts(shop.buyList));

        // Tile 4, "More Coins", switches to the coin page.
        TapTile(Tiles(shop.buyList)[4]);
        Assert.True(shop.coinsList.gameObject.activeSelf);
        Assert.Equal("Pocket of Coins 500 $ 0.99|Handful of Coins 2500 $ 4.99|Pile of Coins 6000 $ 9.99|Bag of Coins 12500 $ 19.99|Case of Coins 33250 $ 49.99|Safe of Coins 80000 $ 99.99", Texts(shop.coinsList));
        Assert.Equal("BEST VALUE!", Tiles(shop.coinsList)[5].discountValue.text);

        shop.Show(GoodsType.Diamonds);
        Assert.StartsWith("Pocket of Gems 50 $ 0.99|Handful of Gems 250 $ 4.99|", Texts(shop.gemsList));
        shop.Show(GoodsType.Package);
        Assert.Equal("Starter Pack $ 1.99|Advanced Pack $ 9.99|Master Pack $ 49.99|Resource Pack $ 4.99", Texts(shop.packageList));

        bool hidden = false;
        // The callback given with `Show` runs on `Hide`.
        shop.Show(GoodsType.Coins, () => hidden = true);
        shop.Hide();
        Assert.True(hidden && !ShopWindowView.isActive);
    }

    [Fact]
    public void FourEntranceTilesOnceAllBoughtAndHomeLoadedOutsideIt()
    {
        // With three packs and the resource pack bought, the pack tiles and the package page are
        // empty.
        ShopWindowView shop = OpenShop(() => { PlayerPrefControler.buyPackage = 3; PlayerPrefControler.buyResourcePackage = 1; });
        Assert.Equal("Pile of Coins 6000 $ 9.99|Pile of Gems 600 $ 9.99|More Coins BUY|More Gems BUY", Texts(shop.buyList));
        Assert.Equal(0, shop.packageList.container.Count);

        // Shown from Battle, the shop does not open its page there: Home is loaded instead.
        LoadingView.LoadLevelAsync(SceneType.Battle);
        EngineHost.Run(1f);
        shop.Show(GoodsType.Coins);
        EngineHost.Run(1f);
        Assert.False(shop.coinsList.gameObject.activeSelf);
        Assert.Equal(SceneType.Home, LoadingView.currentScene);
    }

    [Fact]
    public void LastPackBoughtInEitherOrderLeavesTheFourTileEntrance()
    {
        const string four = "Pile of Coins 6000 $ 9.99|Pile of Gems 600 $ 9.99|More Coins BUY|More Gems BUY";
        // Sets the goods id, then reports the purchase as done.
        Action<int> buy = i => { IAPHelper.SetGemsID(i); IAPHelper.NotifyPurchaseDone(true); };
        ShopWindowView shop = OpenShop(() => PlayerPrefControler.buyPackage = 3);
        buy(16);
        Assert.Equal(four, Texts(shop.buyList));

        shop = OpenShop(() => PlayerPrefControler.buyPackage = 1);
        // Three pack tiles sit 290 units apart, from -450.
        Assert.Equal("-450|-160|130", string.Join("|", Tiles(shop.packageList).Select(t => t.transform.localPosition.x)));
        buy(16);
        // Buying 16 leaves the Advanced and Master packs, and buying 15 then empties the package
        // page.
        Assert.Equal("Advanced Pack|Master Pack", string.Join("|", Tiles(shop.packageList).Select(t => t.title.text)));
        buy(15);
        Assert.Equal(four, Texts(shop.buyList));
        Assert.Equal(0, shop.packageList.container.Count);
    }

    [Fact]
    public void ShopMadeInBattleOpensInHomeAndCloses()
    {
        TestHost.Reset();
        UserInformation.hasGetBonus = true;
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
        LoadingView.LoadLevelAsync(SceneType.Battle);
        EngineHost.Run(1f);
        ShopWindowView.GetInstance().Show(GoodsType.Coins);
        EngineHost.Run(1f);
        TestHost.Tap("Menu(Clone)/HomePage/ShopButton");
        EngineHost.Run(1f);
        Assert.True(ShopWindowView.isActive && ShopWindowView.GetInstance().buyList.gameObject.activeInHierarchy);

        TestHost.Tap("Menu(Clone)/TopBar/Settings/BackButton");
        EngineHost.Run(1f);
        Assert.False(ShopWindowView.isActive || ShopWindowView.GetInstance().gameObject.activeSelf);
    }

    [Fact]
    public void StarterPackChoiceFollowsRegionDayAndPurchases()
    {
        TestHost.Reset();
        // Sets packs bought, the pack's appearance day and resource packs bought, then asks which
        // pack index to offer.
        Func<int, int, int, int> at = (bought, day, res) =>
        {
            PlayerPrefControler.buyPackage = bought;
            PlayerPrefControler.packageAppearDay = day;
            PlayerPrefControler.buyResourcePackage = res;
            return StarterPack.GetCurrentPackageIndex();
        };
        // Nothing bought gives 0 on day 0 and 4 and 2 on day 2. One pack bought gives 3, or -1
        // once the resource pack is bought. Three bought gives 3.
        Assert.Equal(new[] { 0, 2, 0, 3, -1, 3 }, new[] { at(0, 0, 0), at(0, 2, 0), at(0, 4, 0), at(1, 0, 0), at(1, 0, 1), at(3, 0, 0) });
        GameGlobal.currentTaskID = 100201;
        // After mission 100201 is finished, one and two packs bought give 1 and 3.
        MissionData.AddUnlockedAfterFinish();
        Assert.Equal(new[] { 1, 3 }, new[] { at(1, 0, 0), at(2, 0, 0) });
    }

    [Fact]
    public void StarterPackButtonShowsPackAndBackKeyHidesIt()
    {
        // Tutorial step 6 is set before boot, and the shop is closed again so the top-bar button
        // can be tapped.
        OpenShop(() => TutorialsControler.SetStep(6)).Hide();
        TestHost.Tap("Menu(Clone)/TopBar/StarterPackButton");
        EngineHost.Run(1f);
        GameObject pack = TestHost.Find("StartarPacker(Clone)");
        var sp = pack.GetComponent<StarterPack>();
        // Image name, sale price and struck-out original price of the first pack.
        Assert.Equal("pack0 $1.99 $9.99", sp.image.region.name + " " + pack.transform.Find("BuyButton/Text").GetComponent<NativeTextSprite>().text + " " + sp.originalPrice.text);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1f);
        Assert.False(pack.activeSelf);
        int opened = GameFlag.startPackOpenTimes;
        // `Show(true)` displays the mask and counts one more opening.
        StarterPackControl.Show(true);
        Assert.True(pack.transform.Find("Mask").gameObject.activeSelf);
        Assert.Equal(opened + 1, GameFlag.startPackOpenTimes);
        EngineHost.Run(1f);
        TestHost.Tap("StartarPacker(Clone)/Close");
        EngineHost.Run(1f);
        // Once closed, the pack no longer answers Escape with a back sound.
        TestHost.Output.Clear();
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.DoesNotContain("[Sound] back", TestHost.Output.ToString());
    }

    [Fact]
    public void UnpaidOrRejectedPurchaseGrantsNothingTillTheShopReopens()
    {
        ShopWindowView shop = OpenShop();
        int coins = UserInformation.coins;
        GoodsItem tile = Tiles(shop.buyList)[1];
        // Tile 1 is the 6000-coin pile. Without payment, the store logs a failed pay event and
        // grants nothing.
        TapTile(tile);
        Assert.Contains("(zet_buy_coin_2, 10001, zombieonline)\nDataAnalysis event: PayFailed", TestHost.Output.ToString());

        // A paid purchase is checked at the verify URL, and the server first answers false.
        Environment.SetEnvironmentVariable("IAP_VERIFY_URL", Listen());
        _answer = "{\"result\":false}";
        AndroidIab.SetPaidForTest(true);
        TapTile(tile);
        TestHost.Until(() => TestHost.Output.ToString().Contains("iap purchase"));
        // While a purchase is pending, another tap gives the payment-problem notice.
        TapTile(tile);
        Assert.StartsWith("Payment has problem", ConfirmWindow.GetInstance().text.text);
        Assert.Equal(coins, UserInformation.coins);
        _answer = "{\"result\":true}";
        // With the server now answering true, reopening the shop checks the pending purchase again
        // and grants the 6000 coins.
        HomeUIController.Back();
        shop.Show();
        TestHost.Until(() => UserInformation.coins != coins);
        Assert.Equal(coins + 6000, UserInformation.coins);
    }

    [Fact]
    public void PaidPackIsCheckedConsumedAndGranted()
    {
        ShopWindowView shop = OpenShop();
        int coins = UserInformation.coins, gems = UserInformation.diamond;
        // Gun 101102 is removed first, so its grant by the pack can be seen.
        UserInformation.gunList.Remove(101102);
        // Verification uses the host's game server, whose purchase and consume calls answer true.
        Environment.SetEnvironmentVariable("IAP_VERIFY_URL", TestHost.GameServer());
        AndroidIab.SetPaidForTest(true);
        TapTile(Tiles(shop.buyList)[0]);
        TestHost.Until(() => TestHost.Output.ToString().Contains("iap consume"));

        Assert.Contains("iap purchase : {\"result\":true}", TestHost.Output.ToString());
        Assert.Contains("iap consume : {\"result\":true}", TestHost.Output.ToString());
        // The starter pack gives 2500 coins, 80 gems and gun 101102. It counts as the first pack
        // bought, and the resource pack takes its place.
        Assert.Equal((coins + 2500, gems + 80), (UserInformation.coins, UserInformation.diamond));
        Assert.True(UserInformation.gunList.ContainsKey(101102));
        Assert.Equal(1, PlayerPrefControler.buyPackage);
        Assert.Equal("Buy success!", TipsWordsView.GetInstance().text.text);
        Assert.Equal("Resource Pack", Tiles(shop.buyList)[0].title.text);
        Assert.Equal("Advanced Pack|Master Pack|Resource Pack", string.Join("|", Tiles(shop.packageList).Select(t => t.title.text)));
    }

    [Fact]
    public void AmazonPurchaseVerifiedByServerThenGranted()
    {
        OpenShop();
        int gems = UserInformation.diamond;
        // The receipt check goes to the game server, here the loopback server.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Listen());
        _answer = "{\"Ok\":true,\"Valid\":[false]}";
        IAPHelper.AmazonInit();
        // Gems id 1 is the 250-gem offer.
        IAPHelper.SetGemsID(1);
        // An invalid receipt gets a response but grants nothing.
        AmazonIab.CompletePurchaseForTest("receipt-0");
        TestHost.Until(() => TestHost.Output.ToString().Contains("amazon purchage response"));
        Assert.Equal(gems, UserInformation.diamond);

        _answer = "{\"Ok\":true,\"Valid\":[true]}";
        AmazonIab.CompletePurchaseForTest("receipt-1");
        TestHost.Until(() => UserInformation.diamond != gems);
        // Each receipt is checked once, so two requests reach the server.
        Assert.Equal(2, Got.Count(u => u.StartsWith("/verifyamazon ")));
        Assert.Equal(gems + 250, UserInformation.diamond);
    }
}
