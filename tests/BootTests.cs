/*
 * Runs a whole first session against a local server made by TestHost.Serve: boot, guest sign-in
 * with a typed name, the Home menu, and then a battle the hero loses to repeated missiles. The
 * server answers by request path, giving the login answer, the game data answer or a plain Ok for
 * anything else, and records each request in Received. Reads of Received lock it, including inside
 * the wait for the battle report.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BootTests
{
    static readonly List<string> Received = new List<string>();
    static readonly string Url = TestHost.Serve((path, body) => path == "/login" ? "{\"Guid\":\"g7\",\"UserId\":7}"
        : path == "/gamedata" ? "{\"NickName\":\"Ann Lee\",\"DailyTasks\":[{\"TaskID\":101},{\"TaskID\":201},{\"TaskID\":301},{\"TaskID\":401},{\"TaskID\":501}]}"
        : "{\"Ok\":true}", Received);

    [Fact]
    public void NewDeviceSignsInAsGuestReachesHomeAndLosesABattle()
    {
        TestHost.Reset();
        // The variable is set before loading, so the later login and battle report go to this
        // server.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
        // Starting from an empty list means the count of five below can only come from the five
        // tasks in the game data answer.
        NoticeAndActivityData.dailyTaskList = new List<DailyTask>();
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
        Assert.NotNull(DataAssetManager.Load("Data/DataSettings/ZeoConfig", typeof(TextAsset)));
        // Boot loads the config asset and starts billing setup.
        Assert.Contains("AndroidIab.StartSetup", TestHost.Output.ToString());

        const string logo = "Logo(Clone)/";
        TestHost.Tap(logo + "ChooseLogon/Guest");
        TestHost.Find(logo + "PutNamePage/InputBar").GetComponent<UITextInput>().text = "Ann Lee";
        TestHost.Tap(logo + "PutNamePage/Next");
        TestHost.Tap(logo + "ChooseHeroType/StartButton");
        // The scene change completes later than the taps, so the test waits for the loading view
        // to reach Home.
        TestHost.Until(() => LoadingView.currentScene == SceneType.Home);
        EngineHost.Run(0.2f);
        Assert.True(TestHost.Find("Menu(Clone)/HomePage/MissionButton").activeInHierarchy);
        Assert.Equal(5, NoticeAndActivityData.dailyTaskList.Count);
        // The login request carries the typed nickname.
        lock (Received) { Assert.Contains(Received, r => r.StartsWith("/login") && r.Contains("\"NickName\":\"Ann Lee\"")); }

        TutorialsControler.SetStep(2);
        GameGlobal.currentTaskID = 100101;
        GameGlobal.BeginNewBattle();
        EngineHost.Run(0.2f);
        for (int i = 0; i < 20; i++)
        {
            // Twenty missiles arrive half a second apart, each taking life as in the battle tests.
            ZombieFactory.instance.CreateMissileFront(0, 300, 0);
            EngineHost.Run(0.5f);
        }
        EngineHost.Run(3f);
        Assert.True(TestHost.Find("Battle(Clone)/GameFinish").activeSelf);
        // The battle result reaches the server later, so the test waits for a /battle request with
        // Win false before asserting it.
        TestHost.Until(() => { lock (Received) { return Received.Exists(r => r.StartsWith("/battle") && r.Contains("\"Win\":false")); } });
        lock (Received) { Assert.Contains(Received, r => r.StartsWith("/battle") && r.Contains("\"Win\":false")); }
    }
}
