/*
 * Drives whole game flows and checks what the end of a battle pays and records. `Battle` boots the
 * game against a loopback server, starts a battle for one mission and writes the shot, miss and
 * combo figures the finish screen reads. Each test then calls `FinishBattle` on the finish view.
 * Daily-task lists and counters are static and outlive a test, so each test sets the tasks it
 * relies on. `Received` collects the server's requests on another thread and is read only under
 * its lock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FinishTests
{
    const string UI = "Battle(Clone)/GameFinish/";
    static readonly List<string> Received = new List<string>();

    /// <summary>
    /// Loopback game server: `/gamedata` answers a profile with five unclaimed tasks, 101 to 501,
    /// and every other path answers a bare success. Requests land in `Received`.
    /// </summary>
    static readonly string Url = TestHost.Serve((path, body) => path == "/gamedata"
        ? "{\"NickName\":\"p\",\"DailyTasks\":[" + Tasks(101, 201, 301, 401, 501) + "]}" : "{\"Ok\":true}", Received);

    /// <summary>
    /// Builds a JSON array body of tasks, each at value 0 and unclaimed. `Tasks(101, 201)` gives
    /// two objects joined by a comma, with no brackets.
    /// </summary>
    static string Tasks(params int[] ids) => string.Join(",", Array.ConvertAll(ids, id => "{\"TaskID\":" + id + ",\"CurrentValue\":0,\"HasClaimed\":false}"));

    /// <summary>
    /// Replaces the task list directly, without the server, so a test can pick the task ids it
    /// needs.
    /// </summary>
    static void SetTasks(params int[] ids) => NoticeAndActivityData.dailyTaskList = LitJson.JsonMapper.ToObject<List<DailyTask>>("[" + Tasks(ids) + "]");

    /// <summary>
    /// Resets the host, then points the game at this class's server before BootStrap loads, so boot
    /// talks to it.
    /// </summary>
    static void Battle(int taskId, int shots, int misses, int combo)
    {
        TestHost.Reset();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
        // The mission id must be set before `BeginNewBattle`, and the figures only after the
        // battle has started and run, so `FinishBattle` reads these values and not a fresh
        // battle's.
        GameGlobal.currentTaskID = taskId;
        GameGlobal.BeginNewBattle();
        EngineHost.Run(0.2f);
        GameGlobal.bulletAmount = shots;
        GameGlobal.missAmount = misses;
        ComboViewer.maxComboCnt = combo;
    }

    /// <summary>
    /// Finish view on the `GameFinish` object, found by the UI path without its trailing slash.
    /// </summary>
    static GameFinishView View => TestHost.Find(UI.TrimEnd('/')).GetComponent<GameFinishView>();
    static string Text(string path) => TestHost.Find(UI + path).GetComponent<NativeTextSprite>().text;

    [Fact]
    public void WinShowsRewardsUpdatesTasksReportsAndNextGoesToMissions()
    {
        // 160 shots with 40 misses is a 75% hit rate, with a best combo of 30.
        Battle(100401, 160, 40, 30);
        NoticeAndActivityData.dailyTaskList = new List<DailyTask>(); // static: earlier tests leave five
        // Reloads game data from the server and refills the emptied list with the five served
        // tasks.
        NetworkCenter.InitialGameData(null, false);
        GameGlobal.SetTimeScale(false); // the battle waits for the reply, however long it takes
        TestHost.Until(() => NoticeAndActivityData.dailyTaskList.Count == 5);
        GameGlobal.SetTimeScale(true);
        NoticeAndActivityData.killZombieTotalAmount = 50;
        GameGlobal.killZombieAmount = 50;
        // Coins are granted at once by `FinishBattle`, before the screen's animation has run: 20
        // for the hit rate, 30 for the combo and 1000 for the task, 1050 in all.
        int coins = UserInformation.coins;
        View.FinishBattle(true);
        Assert.Equal(coins + 1050, UserInformation.coins);
        // About two seconds in, the finish screen is still counting up, and Next cannot be pressed
        // yet.
        EngineHost.Run(2.1f);
        Assert.False(TestHost.Find(UI + "NextButton").GetComponent<TouchableObject>().isTouchAble);
        EngineHost.Run(8f);
        Assert.Equal("75%", Text("WindowBg/HitRateWrapper/Rate"));
        Assert.Equal("20", Text("WindowBg/HitRateWrapper/Coins"));
        Assert.Equal("30", Text("WindowBg/ComboWrapper/Coins"));
        Assert.Equal("1000", Text("WindowBg/TaskWrapper/Coins"));
        Assert.Equal("1050", Text("WindowBg/CoinsWrapper/Total"));
        // Tasks 101, 201 and 301 end at 50, 0 and 1. Kill task 101 takes the 50 kills, and 301,
        // "Complete 5 missions", counts this win.
        Assert.Equal(new[] { 50, 0, 1 }, NoticeAndActivityData.dailyTaskList.GetRange(0, 3).ConvertAll(t => t.CurrentValue));
        // A win report carries the 75% hit rate. It is sent on the server's thread, so the test
        // polls under the lock until it shows up.
        Predicate<string> report = r => r.StartsWith("/battle") && r.Contains("\"Win\":true") && r.Contains("\"HitRate\":75") && r.Contains("\"CheckSum\":155");
        TestHost.Until(() => { lock (Received) { return Received.Exists(report); } });
        lock (Received) { Assert.Contains(Received, report); }
        // Next leads to the Home scene with the mission view open.
        TestHost.Tap(UI + "NextButton");
        EngineHost.Run(1f);
        Assert.Equal(SceneType.Home, LoadingView.currentScene);
        Assert.Equal(UIViewState.Mission, HomeUIController.homeState);
    }

    [Theory]
    [InlineData(100401, 100, 51, 0, true, 1010, 0)] // 49%: tier 1
    [InlineData(100401, 100, 50, 0, true, 1020, 0)] // 50%: tier 2
    [InlineData(100401, 100, 20, 0, true, 1030, 0)]
    [InlineData(100401, 100, 10, 0, true, 1040, 0)]
    [InlineData(100401, 100, 5, 0, true, 1050, 0)]
    [InlineData(100401, 0, 0, 0, true, 1010, 0)]    // nothing fired: 0%
    [InlineData(100201, 100, 0, 12, true, 835, 0)]  // boss: hit rate on 500, combo ceil(9.6) on 800
    [InlineData(110305, 0, 0, 0, true, 464, 8)]     // combo mission of region 11: 8 diamonds
    [InlineData(110305, 0, 0, 0, false, 4, 0)]
    [InlineData(100401, 160, 40, 30, false, 50, 0)] // lose: no task coins
    public void RewardRules(int taskId, int shots, int misses, int combo, bool win, int coins, int diamonds)
    {
        // Each row gives coin and diamond deltas for one finish. For mission 100401, a win adds
        // 1000 task coins to the hit-rate coins. 100 shots and 20 misses is 80%, so 30 + 1000 =
        // 1030. The losing row gets only 20 + 30 = 50.
        Battle(taskId, shots, misses, combo);
        SetTasks(101, 201, 301, 401, 501);
        int c = UserInformation.coins, d = UserInformation.diamond;
        View.FinishBattle(win);
        Assert.Equal(coins, UserInformation.coins - c);
        Assert.Equal(diamonds, UserInformation.diamond - d);
    }

    [Fact]
    public void WinUnlocksNextAsksRatingEveryFifthKeyMissionAndLevelsUp()
    {
        Battle(100105, 10, 0, 0); // 100%: 7 coins
        SetTasks(101, 201, 301, 401, 501);
        // Marks key missions 100101 to 100104 finished, so 100105 is the fifth.
        for (int i = 1; i < 5; i++) { GameGlobal.currentTaskID = 100100 + i; MissionData.AddUnlockedAfterFinish(); }
        GameGlobal.currentTaskID = 100105;
        // 150 exp at level 1 reaches level 2 with this win's exp. The coin check counts 140 and
        // 100 beside the 7 hit-rate coins.
        UserInformation.level = 1;
        UserInformation.exp = 150;
        int coins = UserInformation.coins;
        View.FinishBattle(true);
        EngineHost.Run(10f);
        // Winning the fifth key mission unlocks 100106 and sets the rating prompt flag.
        Assert.Equal(100106, MissionData.GetUnlockedKeyID());
        Assert.Equal(1, PlayerPrefControler.needRated);
        Assert.Equal(2, UserInformation.level);
        Assert.Equal(coins + 140 + 7 + 100, UserInformation.coins);
    }

    [Fact]
    public void DailyTaskRules()
    {
        Battle(100101, 0, 0, 0);
        // Task order fixes the indices read below: 103, 202, 301, 401, 501.
        SetTasks(103, 202, 301, 401, 501);
        NoticeAndActivityData.killZombieTotalAmount = 9;
        // Four kills with gun slot 1 feed flame-gun task 103. The total of 9 goes unused until
        // task 101 appears.
        NoticeAndActivityData.killZombieAmountByGun[1] = 4;
        NoticeAndActivityData.putDeviceAmount = 3;
        NoticeAndActivityData.UpdateDailyTaskKill();
        NoticeAndActivityData.UpdateWpCost(7);
        NoticeAndActivityData.UpdateDeviceCost();
        NoticeAndActivityData.UpdateTaskByIndex(3);
        NoticeAndActivityData.RefreshTaskByAddOne(TaskType.WatchVideo);
        NoticeAndActivityData.RefreshTaskByID(401, 1);
        // Gun kills 4 go to 103, energy 7 to 202, and one step each to 301, to 401 by id and to
        // watch-video task 501.
        Assert.Equal(new[] { 4, 7, 1, 1, 1 }, NoticeAndActivityData.dailyTaskList.ConvertAll(t => t.CurrentValue));
        // Some task is done and unclaimed. Claiming index 3 leaves none.
        Assert.True(NoticeAndActivityData.CheckTaskFinished());
        NoticeAndActivityData.dailyTaskList[3].HasClaimed = true;
        Assert.False(NoticeAndActivityData.CheckTaskFinished());
        SetTasks(101, 201);
        NoticeAndActivityData.UpdateDailyTaskKill();
        NoticeAndActivityData.UpdateWpCost(7);
        NoticeAndActivityData.UpdateDeviceCost();
        // With tasks 101 and 201, the total kills 9 and devices 3 are read instead. The energy
        // cost has no task here.
        Assert.Equal(new[] { 9, 3 }, NoticeAndActivityData.dailyTaskList.ConvertAll(t => t.CurrentValue));
        GameGlobal.BeginNewBattle();
        // A new battle zeroes the kill and device counters.
        Assert.Equal(0, NoticeAndActivityData.killZombieTotalAmount + NoticeAndActivityData.killZombieAmountByGun[1] + NoticeAndActivityData.putDeviceAmount);
        Assert.Equal("Kill 100 zombies with a Flame Gun|Use 10 Devices|Consume 30 Energy|Complete 5 missions|Watch 3 video!",
            string.Join("|", Array.ConvertAll(new[] { 103, 201, 202, 301, 501 }, id => NoticeAndActivityData.GetTaskDesById(DailyTaskData.GetDailyTaskData(id)))));
        // `SetActivityData` turns a coin bonus of 2 back to 1.
        NoticeAndActivityData.coinsAddPercent = 2;
        NoticeAndActivityData.SetActivityData();
        Assert.Equal(1, NoticeAndActivityData.coinsAddPercent);
    }
}
