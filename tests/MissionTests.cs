/*
 * Checks the mission map screen through the Home scene. `Open` writes each region's finished
 * counts to prefs under keys of the form `MissionFinished_<region>_<series>` and sets the tutorial
 * step. Only then does it boot, load Home and tap the mission button, because the screen reads
 * both when it is built. Tests then select series through `MissionUIControler` or tap the map, and
 * check the selected mission id in `GameGlobal.currentTaskID`, the highlight, windows and button
 * states. The icon test instead builds bare map prefabs per region to see which missions show for
 * a given key progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MissionSeriesType;

public class MissionTests
{
    /// <summary>
    /// `Key` is the key mission point of the first map, under the mission UI.
    /// </summary>
    const string UI = "Menu(Clone)/MissionUI/", Key = "MapList/Content/MissionMap(Clone)/Key";

    static MissionUIView Open(int step, params (string key, int n)[] finished)
    {
        TestHost.Reset();
        // With the bonus marked as taken, Home opens without it. The task id is the first key
        // mission, which tests see changed by selection rules.
        UserInformation.hasGetBonus = true;
        GameGlobal.currentTaskID = 100101;
        foreach (var f in finished) PlayerPrefs.SetInt("MissionFinished_" + f.key, f.n);
        TutorialsControler.SetStep(step);
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
        LoadingView.LoadLevelAsync(SceneType.Home);
        EngineHost.Run(0.2f);
        TestHost.Tap("Menu(Clone)/HomePage/MissionButton");
        EngineHost.Run(0.2f);
        return TestHost.Find(UI).GetComponent<MissionUIView>();
    }

    static void Sel(MissionSeriesType s) => MissionUIControler.SelectMissionBySeries(s);

    static MissionPointManager[] Maps() => TestHost.Find(UI + "MapList/Content").GetComponentsInChildren<MissionPointManager>(true);

    [Fact]
    public void ShowsTheMapsAndSwipesToRegion11()
    {
        // Tutorial step 1 with region 10's key series finished (20) and region 11 at 12.
        MissionUIView view = Open(1, ("10_1", 20), ("10_2", 1), ("11_1", 12));
        MissionPointManager[] maps = Maps();
        Assert.True(TestHost.Find("Tutorial(Clone)").activeSelf && TutorialsControler.GetCurrentStep() == 2);
        // Key 10 is finished: the key series shown turns into the raid.
        Assert.Equal(100401, GameGlobal.currentTaskID);
        // Map 0's fourth point, the raid, is selected: the selection animation is parented to it
        // and it is scaled to 1.1.
        Assert.Equal(maps[0].missions[3].transform, maps[0].selectedAnimation.transform.parent);
        Assert.Equal(1.1f, maps[0].missions[3].transform.localScale.x);

        Vector3 p = maps[0].missions[3].transform.position;
        // A 400-unit swipe to the left moves the list on to the second map, region 11.
        TestHost.Touch(p, TouchPhase.Began);
        TestHost.Touch(p + new Vector3(-400, 0, 0), TouchPhase.Moved);
        TestHost.Touch(p + new Vector3(-400, 0, 0), TouchPhase.Ended);
        EngineHost.Run(0.5f);
        // Region 11's key progress, 13, has the raid open: the raid stays selected.
        Assert.Equal(110401, GameGlobal.currentTaskID);
        // Region text, name and chances shown for region 11, which is labelled "REGION 2".
        Assert.Equal("REGION 2 Cairo Today Chances: 5/5", view.selectedRegionText.text + " " + view.regionName.text + " " + view.info.unlockNumber.text);
        Assert.Equal(view.regionBarWrapper.transform.GetChild(2).position.x, view.selectedRegionBar.transform.position.x);
    }

    [Fact]
    public void IconsFollowTheRegionsKeyProgress()
    {
        TestHost.Reset();
        var prefab = (GameObject)Resources.Load("Local/Prefabs/UIPrefab/Mission/MissionMap");
        MissionPointManager map = null;
        // Pairs key progress with which of the four points are shown: 0 shows only the key, 1 adds
        // the raid, 3 adds the third point, and 15 shows all four. Each case builds a fresh map,
        // because `Initial` reads the pref then.
        foreach (var (done, shown) in new[] { (0, "1000"), (1, "1001"), (2, "1001"), (3, "1011"), (14, "1011"), (15, "1111") })
        {
            PlayerPrefs.SetInt("MissionFinished_10_1", done);
            map = Object.Instantiate(prefab).GetComponent<MissionPointManager>();
            map.Initial(10);
            Assert.Equal(shown, string.Concat(map.missions.Select(m => m.gameObject.activeSelf ? "1" : "0")));
        }
        PlayerPrefs.SetInt("MissionFinished_10_1", 20);
        PlayerPrefs.SetInt("MissionFinished_10_3", 10);
        map = Object.Instantiate(prefab).GetComponent<MissionPointManager>();
        map.Initial(10);
        // With key 20 and series 3 at 10, only points 1 and 3 can be tapped. Points 0 and 2 carry
        // finish icons, and point 2 is greyed by the shader.
        Assert.Equal("0101", string.Concat(map.missions.Select(m => m.touchableObject.isTouchAble ? "1" : "0")));
        Assert.True(map.missions[0].finishIcon.activeSelf && map.missions[2].finishIcon.activeSelf);
        Assert.Equal("Lantevan2D/GreyScale", map.missions[2].icon.shader.name);
        map = Object.Instantiate(prefab).GetComponent<MissionPointManager>();
        // Region 11 with no progress shows the lock background and no points.
        map.Initial(11);
        Assert.True(map.lockBg.activeSelf);
        Assert.DoesNotContain(map.missions, m => m.gameObject.activeSelf);
    }

    [Fact]
    public void SeriesSelectionRules()
    {
        // Key progress 16 and series 3 at 10, past the tutorial.
        MissionUIView view = Open(30, ("10_1", 16), ("10_3", 10));
        // Selecting the combo series gives task 100401.
        Sel(Combo_Mission);
        Assert.Equal(100401, GameGlobal.currentTaskID);
        // The boss series shows its tips and hides Go.
        Sel(Boss_Mission);
        Assert.True(view.bossTips.activeSelf);
        Assert.False(view.goButton.gameObject.activeSelf);
        // At tutorial step 3, tapping the key keeps the raid selected and shows Go.
        TutorialsControler.SetStep(3);
        TestHost.Tap(UI + Key);
        Assert.Equal(100401, GameGlobal.currentTaskID);
        Assert.Equal(Maps()[0].missions[3].transform, Maps()[0].selectedAnimation.transform.parent);
        Assert.True(view.goButton.gameObject.activeSelf);
        // Past the tutorial, the key tap selects 100117, the mission after the sixteenth finished.
        TutorialsControler.SetStep(30);
        TestHost.Tap(UI + Key);
        Assert.Equal(100117, GameGlobal.currentTaskID);
    }

    [Fact]
    public void StartButtonChecksInOrder()
    {
        // Each tap of Go stops at the first check that fails: raid chances, then download, then
        // weapon fit, then power.
        MissionUIView view = Open(30, ("10_1", 20), ("10_3", 3));
        GunType selected = 0;
        HomeUIController.delegateSelectGun += g => selected = g;
        string go = UI + "Info/Main/GoButton";
        // With no raid chances left, Go shows the raid tip.
        PlayerPrefControler.raidMissionCount = 0;
        Sel(Reward_Mission);
        TestHost.Tap(go);
        Assert.Equal(StaticData.textSettings.RAID_MISSION_TIPS, ConfirmWindow.GetInstance().text.text);
        TestHost.Tap("ConfirmWindow(Clone)/OkButton");
        Sel(Boss_Mission);
        TestHost.Tap(go);
        Assert.True(DownloadWindow.GetInstance().gameObject.activeSelf);
        TestHost.Tap("DownloadWindow(Clone)/NoButton");
        // Gun 112201 as sub weapon makes the combo check ask for an upgrade. Go offers gun 102201
        // for region 1 instead of opening the power window.
        UserInformation.AddGun(112201);
        UserInformation.secondaryGunId = 112201;
        Sel(Combo_Mission);
        Assert.Equal(NeedCheckType.Upgrade, MissionUIView.checkType);
        TestHost.Tap(go);
        Assert.False(view.confirmWindow.gameObject.activeSelf);
        Assert.Contains("sub weapon to fit region 1!", ConfirmWindow.GetInstance().text.text);
        TestHost.Tap("ConfirmWindow(Clone)/YesButton");
        Assert.Equal((GunType)102201, selected);
        // With no sub weapon, Go opens the power window.
        UserInformation.secondaryGunId = 0;
        HomeUIController.ShowMissionUI();
        TestHost.Tap(go);
        Assert.True(view.confirmWindow.gameObject.activeSelf);
        TestHost.Tap(UI + "CheckPowerWindow/CloseButton");
        // Five raid chances with gun 102201 equipped: the raid starts the battle and uses one
        // chance, leaving 4.
        PlayerPrefControler.raidMissionCount = 5;
        UserInformation.AddGun(102201);
        UserInformation.secondaryGunId = 102201;
        Sel(Reward_Mission);
        TestHost.Tap(go);
        EngineHost.Run(2f);
        Assert.Equal(SceneType.Battle, LoadingView.currentScene);
        Assert.Equal(4, PlayerPrefControler.raidMissionCount);
    }

    [Fact]
    public void PowerCheckOutcome()
    {
        MissionUIView view = Open(30);
        PowerTipsUI power = view.info.GetComponent<PowerTipsUI>();
        // `CheckPower` reads the current task id as well as its argument, so both are set.
        void Check(int id) { GameGlobal.currentTaskID = id; power.CheckPower(id); }
        // "+" for each of the first four power icons whose Ok mark is shown.
        string Marks() => string.Concat(power.powerIcons.Take(4).Select(i => i.transform.Find("Ok").gameObject.activeSelf ? "+" : "-"));
        // With the default gun, 100104 needs an upgrade on the first two stats.
        Check(100104);
        Assert.Equal((NeedCheckType.Upgrade, 0, "--++"), (MissionUIView.checkType, PowerTipsUI.needUpgradePro, Marks()));
        Assert.Equal("A Machine Gun with 11 Damage is recommended!", PowerTipsUI.tipsString);
        Assert.Equal("Upgrade", power.checkButton.GetComponentInChildren<NativeTextSprite>().text);
        // Three upgrade levels on gun 101101 meet every stat mark.
        UserInformation.gunList[101101] = new[] { 1, 1, 1, 0, 0 };
        Check(100104);
        Assert.Equal((NeedCheckType.Ok, "++++"), (MissionUIView.checkType, Marks()));
        // Mission 110101 needs a gun the player lacks, then one to equip once 111101 is owned.
        // Then no stat is pending (-1).
        Check(110101);
        Assert.Equal(NeedCheckType.Buy, MissionUIView.checkType);
        UserInformation.AddGun(111101);
        Check(110101);
        Assert.Equal(NeedCheckType.Equip, MissionUIView.checkType);
        Assert.Equal(-1, PowerTipsUI.needUpgradePro);

        // Zero upgrades again, so tapping a stat's icon shows its tip and marks it pending.
        UserInformation.gunList[101101] = new int[5];
        Check(100104);
        int item = -1;
        HomeUIController.delegateShowUpgradeItem += i => item = i;
        TestHost.Tap(UI + "Info/Main/FireRate");
        Assert.Contains("4.4 Fire Rate", power.tips.text);
        Assert.Equal(1, PowerTipsUI.needUpgradePro);
        // The tip's button passes stat 1 to the upgrade view and clears the pending mark.
        TestHost.Tap(UI + "Info/Main/FireRate/TipsWrapper/CheckButton");
        Assert.Equal(1, item);
        Assert.Equal(-1, PowerTipsUI.needUpgradePro);
    }
}
