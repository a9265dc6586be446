/*
 * Boots the BootStrap scene, which holds AdControl, and drives it through static game state: the
 * mission progress key, the pay point, the show-once flag and the network percentages. Each test
 * then reads back which ad objects are active and what was logged to TestHost.Output. Boot resets
 * the host and reloads the scene, then puts those values into a known state, so every ad test
 * starts with it. The first test restores the static percentages in a finally block because they
 * outlive the test. Later tests cover closing by tap, placement, offer-wall buttons, the Android
 * banner-view wrapper and Android listener callbacks.
 */
using Lantevan.BannerAd;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Paths resolve under BootStrap(Clone)/AdControl, so this only finds parts after Boot has
    /// loaded that scene.
    /// </summary>
    static GameObject Ad(string part) => TestHost.Find("BootStrap(Clone)/AdControl/" + part);

    static void TapAt(float x, float y)
    {
        // A tap is sent as a Began followed by an Ended at the same point, so code that reacts to
        // either phase sees a whole tap.
        TestHost.Touch(new Vector3(x, y, 0), TouchPhase.Began);
        TestHost.Touch(new Vector3(x, y, 0), TouchPhase.Ended);
    }

    /// <summary>Boots as the game does (the BootStrap UI holds AdControl) with key 100103 open.</summary>
    static void Boot(int payPoint)
    {
        // Reset comes first so output and scene objects left by other tests cannot satisfy or
        // break these assertions.
        TestHost.Reset();
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(2f);
        // These values are set after the two seconds of run time, so they are in place when a test
        // first calls AdControl; the first test lowers this key to 1 to show the ad held back.
        PlayerPrefs.SetInt("MissionFinished_10_1", 2);
        UserInformation.payPoint = payPoint;
        // Clearing the show-once flag lets the test's first ShowBigAd call really show something.
        GameGlobal.hadShowBigAd = false;
    }

    [Fact]
    public void BigAdWaitsForKey100103ShowsOnceAndPicksByPaymentAndPercents()
    {
        Boot(1);
        PlayerPrefs.SetInt("MissionFinished_10_1", 1);
        FTAdGlobalSetting.chartboostPer = 1;
        FTAdGlobalSetting.applovinPer = 0;
        try
        {
            AdControl.instance.ShowBigAd();
            // With the progress value at 1, the call leaves the flag false, so nothing counts as
            // shown.
            Assert.False(GameGlobal.hadShowBigAd);

            PlayerPrefs.SetInt("MissionFinished_10_1", 2);
            AdControl.instance.ShowBigAd();
            // A paying player, pay point 1, gets the in-game FeatureAd together with its Mask.
            Assert.True(Ad("FeatureAd").activeSelf && Ad("Mask").activeSelf);
            UserInformation.payPoint = 0;
            AdControl.instance.ShowBigAd();
            // Pay point 0 would take the network path, but the flag is still set from the call
            // above, so no network call is logged: the ad shows once until the flag is cleared.
            Assert.DoesNotContain("CBBinding", TestHost.Output.ToString());

            GameGlobal.hadShowBigAd = false;
            AdControl.instance.ShowBigAd();
            // With chartboostPer at 1 and applovinPer at 0, the first network's interstitial is
            // called with the zet place.
            Assert.Contains("CBBinding.showInterstitial(zet)", TestHost.Output.ToString());
            FTAdGlobalSetting.applovinPer = 1;
            GameGlobal.hadShowBigAd = false;
            AdControl.instance.ShowBigAd();
            // With both percentages at 1, the call reaches the second network instead.
            Assert.Contains("AppLovin.ShowInterstitial()", TestHost.Output.ToString());

            // Mask is switched off first so the later check proves this call did not turn it back
            // on.
            Ad("Mask").SetActive(false);
            Ad("FeatureAd").GetComponent<GameAdShow>().adImages = new TextureRegion[0];
            FTAdGlobalSetting.chartboostPer = FTAdGlobalSetting.applovinPer = 0;
            GameGlobal.hadShowBigAd = false;
            // With no ad images and both percentages at 0, only the fallback line is logged and no
            // overlay appears.
            AdControl.instance.ShowBigAd();
            Assert.Contains("show FT big ad", TestHost.Output.ToString());
            Assert.False(Ad("Mask").activeSelf);
        }
        finally
        {
            // The percentages are static, so they are restored here even when an assertion fails.
            FTAdGlobalSetting.chartboostPer = 0.2f;
            FTAdGlobalSetting.applovinPer = 0.3f;
        }
    }

    [Fact]
    public void OnlyTapsOutsideThe960By560AreaCloseTheAdAndOfferTheStarterPack()
    {
        Boot(1);
        AdControl.instance.ShowBigAd();

        // Both coordinates stay one unit below 480 and 280, half of 960 and 560, and the ad stays
        // open.
        TapAt(479, 279);
        Assert.True(Ad("FeatureAd").activeSelf && Ad("Mask").activeSelf);

        // This tap reaches 280 on y and closes the ad, so a point on that edge counts as outside.
        TapAt(0, 280);
        Assert.False(Ad("FeatureAd").activeSelf || Ad("Mask").activeSelf);
        // Closing the ad by tap opens the starter pack window.
        Assert.True(TestHost.Find("StartarPacker(Clone)").activeSelf);
    }

    [Fact]
    public void AdIsPlacedByItsRulesAndASecondAdControlDestroysItself()
    {
        Boot(0);
        AdControl first = AdControl.instance;
        // With pay point 0 the FeatureAd is placed at 640,360 with scale 0.8.
        Assert.Equal(new Vector3(640, 360, 0), Ad("FeatureAd").transform.position);
        Assert.Equal(0.8f, Ad("FeatureAd").transform.localScale.x);
        Assert.Equal(0.6f, Ad("SlideAd").GetComponent<FTSlideAd>().scale, 4);
        // Worked: 960*0.8 = 768 and 547*0.6 = 328.2; their difference of 439.8 divided by 0.6
        // gives a SlideAd x of 733.
        Assert.Equal((960 * 0.8f - 547 * 0.6f) / 0.6f, Ad("SlideAd").transform.position.x, 2);

        // Loading BootStrap again creates a second AdControl.
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(2f);
        // The instance still points to the first AdControl, and only one component remains, so the
        // newcomer has removed itself.
        Assert.Same(first, AdControl.instance);
        Assert.Single(Object.FindObjectsOfType<AdControl>());
    }

    [Fact]
    public void OfferWallButtonsAreLabelledLogThePlaceAndOpenTheirWall()
    {
        TestHost.Reset();
        LoadingView.LoadLevelAsync(SceneType.Home);
        // One step lets the Home scene load before the shop is shown; the one-second run lets the
        // window open.
        EngineHost.Step();
        ShopWindowView.GetInstance().Show();
        EngineHost.Run(1f);
        Assert.Equal("Free Gems", TestHost.Find("ShopWindow(Clone)/Offwall/FreeGems/Text").GetComponent<NativeTextSprite>().text);

        TestHost.Tap("ShopWindow(Clone)/Offwall/FreeGems");
        // The place name shop is logged just before the gems wall opens; the Replace calls strip
        // carriage returns so the newline match works on any platform.
        Assert.Contains("ClickOfferwall shop\nSponsorPayPlugin.LaunchOfferWall(gems)", TestHost.Output.ToString().Replace("\r", ""));
        Assert.DoesNotContain("Tapjoy", TestHost.Output.ToString());
        TestHost.Tap("ShopWindow(Clone)/Offwall/FreeCoins");
        // EndsWith proves the coins button's two lines are the last output written.
        Assert.EndsWith("ClickOfferwall shop\nTapjoyPlugin.ShowOffers()\n", TestHost.Output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void AdmobWarnsUntilSetUpThenDrivesTheAdView()
    {
        TestHost.Reset();
        AndroidAdmob.Show();
        AndroidAdmob.SetX(5);
        // Both calls before Setup only print the warning; splitting on it gives three pieces for
        // two occurrences, hence Length - 1.
        Assert.Equal(2, TestHost.Output.ToString().Split("Admob do not setup successfully.").Length - 1);

        AndroidAdmob.Setup("unit-1");
        AndroidAdmob.loadAdRequest("device-1");
        AndroidAdmob.SetY(7);
        AndroidAdmob.Hide();
        string output = TestHost.Output.ToString();
        Assert.Contains("UnityAdmobWrapper.setup(\"unit-1\")", output);
        // After Setup the test device is added to the request before the ad view loads it.
        Assert.Contains("AdRequest.addTestDevice(\"device-1\")\n[Android] adView.loadAd(com.google.ads.AdRequest)", output.Replace("\r", ""));
        Assert.Contains("adView.setY(7)", output);
        // Hide ends the output with the wrapper made invisible.
        Assert.EndsWith("UnityAdmobWrapper.setVisible(False)\n", output.Replace("\r", ""));
    }

    [Fact]
    public void AndroidListenersRaiseTheirEventsAndTheWakeLockIsReleasedOnlyWhenHeld()
    {
        TestHost.Reset();
        int code = 0;
        // Both arguments are packed into one number: request 2 and result 1 give 2*10+1 = 21.
        System.Action<int, int, AndroidJavaObject> onResult = (request, result, data) => code = request * 10 + result;
        AndroidSystem.onActivityResult += onResult;
        try
        {
            AndroidSystem.TestStartActivityForResult();
            // The Java listener interface is called back directly, and the class turns that call
            // into its C# event.
            EngineHost.JavaCallback("com.lantevan.unityandroidsystem.UnityAndroidSystem$IOnActivityResultListener", "onActivityResult", 2, 1, null);
            Assert.Equal(21, code);
        }
        finally
        {
            // The event is static, so this unsubscription keeps the test's lambda from running in
            // later tests.
            AndroidSystem.onActivityResult -= onResult;
        }

        AndroidSystem.ReleaseScreenAwake();
        // With no isHeld answer from the Java side, the release is skipped.
        Assert.DoesNotContain("release()", TestHost.Output.ToString());
        EngineHost.JavaAnswer("isHeld", true);
        // Once isHeld answers true, release() is called.
        AndroidSystem.ReleaseScreenAwake();
        Assert.Contains("release()", TestHost.Output.ToString());

        bool loaded = false;
        var inmobi = new InmobiListener(onInterstitialLoaded: () => loaded = true);
        // The failed callback is sent first; the loaded callback that follows still sets the flag.
        inmobi.Invoke("onInterstitialFailed");
        inmobi.Invoke("onInterstitialLoaded");
        Assert.True(loaded);
    }
}
