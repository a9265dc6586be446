/*
 * Covers the daily login calendar and the achievement banner on the Home scene. OpenCalendarOn
 * boots with the bonus flag set, then sets the login day and clears the flag before loading Home,
 * where the calendar window is found. Active reads a child of a day cell by its one-based day. The
 * banner tests add achievement progress and advance engine time to see stars, claims, coins and
 * when the banner hides itself.
 */
using UnityEngine;
using Xunit;

public class CalendarTests
{
    private static void BootHome()
    {
        TestHost.Reset();
        // The flag is true during boot, so only the Home load, after OpenCalendarOn clears it,
        // meets an ungranted bonus.
        UserInformation.hasGetBonus = true;
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
    }

    private static LogonRewardView OpenCalendarOn(int day)
    {
        BootHome();
        UserInformation.logonDay = day;
        UserInformation.hasGetBonus = false;
        Application.LoadLevel(SceneType.Home.ToString());
        EngineHost.Run(0.2f);
        return TestHost.Find("LogonRewardWindow(Clone)").GetComponent<LogonRewardView>();
    }

    private static bool Active(LogonRewardView view, int day, string child)
    {
        // listWrapper is zero-based, so day 1 reads element 0.
        return view.listWrapper[day - 1].transform.Find(child).gameObject.activeSelf;
    }

    [Fact]
    public void CalendarGrantsTodayWithBackBlockedThenBackCloses()
    {
        LogonRewardView view = OpenCalendarOn(7);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(2f);

        // Escape during the grant leaves the window open, so back is blocked until the grant
        // finishes.
        Assert.True(view.gameObject.activeSelf);
        // Day 7 grants 5 diamonds, the x5 shown in the reward window, and marks the bonus as
        // taken.
        Assert.Equal(55, UserInformation.diamond);
        Assert.True(UserInformation.hasGetBonus);
        Assert.Equal("x5", TestHost.Find("RewardWindow(Clone)/Amount").GetComponent<NativeTextSprite>().text);
        for (int day = 1; day <= 30; day++)
        {
            Assert.Equal(day <= 7, Active(view, day, "GetTag"));
            // Days up to today carry GetTag, and only today has BgPush.
            Assert.Equal(day == 7, Active(view, day, "BgPush"));
        }
        Transform seventh = view.listWrapper[6].transform;
        Assert.Equal("Day 7", seventh.Find("Day").GetComponent<NativeTextSprite>().text);
        Assert.Equal("x 5", seventh.Find("Number").GetComponent<NativeTextSprite>().text);
        Assert.Equal("diamond_1", seventh.Find("Image").GetComponent<Sprite>().region.name);
        // Day 7 shows a diamond reward, while day 8 shows coins.
        Assert.Equal("coin_1", view.listWrapper[7].transform.Find("Image").GetComponent<Sprite>().region.name);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        // The second Escape closes the window and returns the home state to Home.
        Assert.False(view.gameObject.activeSelf);
        Assert.Equal(UIViewState.Home, HomeUIController.homeState);
    }

    [Fact]
    public void OutOfRangeDayResetsToOneAndShowingAgainGrantsNothing()
    {
        LogonRewardView view = OpenCalendarOn(31);
        EngineHost.Run(2f);

        // Day 31 is past the 30 cells, so it is logged and logonDay is reset to 1.
        Assert.Contains("Login Day Wrong!31", TestHost.Output.ToString());
        Assert.Equal(1, UserInformation.logonDay);
        Assert.Equal(2100, UserInformation.coins);
        for (int day = 1; day <= 30; day++)
        {
            // After the reset every cell shows GetTag and none shows BgPush.
            Assert.True(Active(view, day, "GetTag"));
            Assert.False(Active(view, day, "BgPush"));
        }

        int hidden = 0;
        // Showing the window again grants nothing more, so coins stay at 2100.
        view.Show(() => hidden++);
        EngineHost.Run(2f);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        view.Hide();
        Assert.Equal(2100, UserInformation.coins);
        // Hide calls the given callback exactly once.
        Assert.Equal(1, hidden);
    }

    [Fact]
    public void BannerClaimsStarsWhileProgressMeetsTheNextTarget()
    {
        BootHome();
        bool? redPoint = null;
        System.Action<bool> onRefresh = canClaim => redPoint = canClaim;
        UserInformation.eventOnRefreshRedPoint += onRefresh;
        // The first star left unclaimed is offered again with the next progress.
        UserInformation.AddAchievement(AchievementType.UpgradeWeapon, 11);
        // The first banner is gone after 8.5 seconds; the 49 more progress brings it back with its
        // first star still unclaimed.
        EngineHost.Run(8.5f);
        UserInformation.AddAchievement(AchievementType.UpgradeWeapon, 49);
        EngineHost.Run(1.2f);
        GameObject bar = TestHost.Find("AchievementBarView(Clone)");
        TouchableObject claim = bar.transform.Find("ClaimButton").GetComponent<TouchableObject>();
        Assert.Equal("Tinkerer", bar.transform.Find("Title").GetComponent<NativeTextSprite>().text);

        TestHost.Tap("AchievementBarView(Clone)/ClaimButton");
        // The first tap claims one star, lights Star0 and leaves the button enabled because the
        // progress also meets the next target.
        Assert.Equal(2500, UserInformation.coins);
        Assert.True(bar.transform.Find("Star0").gameObject.activeSelf);
        Assert.True(claim.isTouchAble);
        TestHost.Tap("AchievementBarView(Clone)/ClaimButton");
        // The second tap adds 2000 more coins, raises StarLevel to 2 and disables the button.
        Assert.Equal(4500, UserInformation.coins);
        Assert.Equal(2, UserInformation.achievementList[(int)AchievementType.UpgradeWeapon].StarLevel);
        Assert.False(claim.isTouchAble);

        EngineHost.Run(2.5f);
        // The handler is removed before the asserts so the static event stops calling it even if
        // they fail.
        UserInformation.eventOnRefreshRedPoint -= onRefresh;
        Assert.False(bar.activeSelf);
        // After 2.5 seconds the banner is hidden, and the last refresh reported that nothing is
        // left to claim.
        Assert.False(redPoint);
    }

    [Fact]
    public void BannerShowsClaimedStarsAndHidesByItselfSoonerInBattle()
    {
        BootHome();
        UserInformation.achievementList[(int)AchievementType.FinishComboMission].StarLevel = 1;
        UserInformation.AddAchievement(AchievementType.FinishComboMission, 20);
        GameObject bar = TestHost.Find("AchievementBarView(Clone)");
        // With StarLevel already at 1, Star0 shows as claimed and Star1 does not.
        Assert.True(bar.transform.Find("Star0").gameObject.activeSelf);
        Assert.False(bar.transform.Find("Star1").gameObject.activeSelf);
        EngineHost.Run(7.5f);
        Assert.True(bar.activeSelf);
        EngineHost.Run(1f);
        // At home the banner stays up through 7.5 seconds and is gone by 8.5.
        Assert.False(bar.activeSelf);

        LoadingView.currentScene = SceneType.Battle;
        UserInformation.AddAchievement(AchievementType.KillZombie, 500);
        // With the scene marked Battle, the banner is gone within 5.2 seconds.
        EngineHost.Run(5.2f);
        // The scene is set back to Home before the assert, so a failure cannot leave later tests
        // in Battle.
        LoadingView.currentScene = SceneType.Home;
        Assert.False(bar.activeSelf);
    }
}
