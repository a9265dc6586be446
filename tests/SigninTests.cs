/*
 * Checks the sign-in flows: renaming, linking and switching a linked account, login failure, and
 * the pages of the logo scene. The loopback server echoes the sent Guid on login and answers game
 * data and other calls with empty lists. `Home` resets the host, points the game at the server and
 * loads Home. Account data comes from JSON files in a temporary graph folder named by environment
 * variables, and a profile picture from the cache folder. Static login state, such as the
 * id-to-Guid map and login flag, is cleared by the test that depends on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SigninTests
{
    static readonly List<string> Received = new List<string>();
    /// <summary>
    /// Login answers with the Guid from the request body and user id 7. Game data has no tasks, and
    /// other calls succeed with no friends.
    /// </summary>
    static readonly string Url = TestHost.Serve((path, body) => path == "/login"
        ? "{\"Guid\":\"" + LitJson.JsonMapper.ToObject(body)["Guid"] + "\",\"UserId\":7}"
        : path == "/gamedata" ? "{\"NickName\":\"p\",\"DailyTasks\":[]}" : "{\"Ok\":true,\"Friends\":[]}", Received);

    static void Home()
    {
        TestHost.Reset();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
        UserInformation.hasGetBonus = true;
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
        LoadingView.LoadLevelAsync(SceneType.Home);
        EngineHost.Run(0.2f);
    }

    static T Page<T>(string name) where T : Component
    {
        // Builds a logo-scene page from its prefab, outside any scene flow, and returns its
        // component.
        return ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Local/Prefabs/UIPrefab/Logo/" + name))).GetComponent<T>();
    }

    static bool Active(string path) => TestHost.Find(path).activeInHierarchy;

    [Fact]
    public void RenameThenFirstFacebookLoginThenLogoutThenSwitchOfAccount()
    {
        string graph = Path.Combine(Path.GetTempPath(), "fbgraph-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(graph);
        // Profile name and two friends, 1002 and 1003, read from the graph folder.
        File.WriteAllText(Path.Combine(graph, "me.json"), "{\"name\":\"Ann Lee\"}");
        File.WriteAllText(Path.Combine(graph, "me_friends.json"), "{\"data\":[{\"id\":\"1002\",\"name\":\"B\",\"picture\":{\"data\":{\"url\":\"u\"}}},{\"id\":\"1003\",\"name\":\"C\",\"picture\":{\"data\":{\"url\":\"u\"}}}]}");
        GameGlobal.dictionaryFBtoGuid.Clear();
        NetWorkData.facebookLogin = 0;
        NetWorkData.FBImage = null;
        Home();
        Environment.SetEnvironmentVariable("FB_GRAPH_DIR", graph);
        Environment.SetEnvironmentVariable("FB_USER_ID", "1001");
        string cache = Path.Combine(Application.persistentDataPath, "Cache/Facebook");
        Directory.CreateDirectory(cache);
        // A cached 8×8 picture for user 1001, which is expected as the photo instead of a
        // download.
        File.WriteAllBytes(Path.Combine(cache, "1001.jpg"), new Texture2D(8, 8).EncodeToPNG());
        const string w = "Menu(Clone)/Account/UserWindow/";
        TestHost.Tap("Menu(Clone)/Account/Photo");
        EngineHost.Run(0.5f);
        // Renames to "Annie" through the user window and reopens it.
        TestHost.Find(w + "NameInput").GetComponent<UITextInput>().text = "Annie";
        TestHost.Tap(w + "OkButton");
        TestHost.Find(w).GetComponent<UserInfoWindowControl>().Show();
        EngineHost.Run(0.5f);

        // This button starts linking, and the test waits until the login flag is set and a picture
        // is loaded.
        TestHost.Tap(w + "FacebookDisconnect");
        TestHost.Until(() => NetWorkData.facebookLogin == 1 && NetWorkData.FBImage != null);
        EngineHost.Step();
        string guid = GameGlobal.Guid;
        // The bind request lists both friend ids with the current Guid, and the login request
        // carries the new name.
        Assert.Contains(Received, r => r.StartsWith("/bind") && r.Contains("\"FbIDs\":[\"1002\",\"1003\"]") && r.Contains(guid));
        Assert.Contains(Received, r => r.StartsWith("/login") && r.Contains("\"NickName\":\"Annie\"") && r.Contains(guid));
        Assert.Equal("Ann Lee", NetWorkData.FBName);
        Assert.Equal("1001", FacebookManager.instance.facebookId);
        Assert.True(Active(w + "FacebookConnect") && !Active(w + "FacebookDisconnect") && !Active(w + "Warning"));
        Assert.Equal(8, TestHost.Find("Menu(Clone)/Account/Photo").GetComponent<Sprite>().region.width);

        // The other button unlinks at once and shows the warning.
        TestHost.Tap(w + "FacebookConnect");
        Assert.Equal(0, NetWorkData.facebookLogin);
        Assert.True(Active(w + "FacebookDisconnect") && Active(w + "Warning"));

        Environment.SetEnvironmentVariable("FB_USER_ID", "1002");
        // The name, friends and picture requests fail: the login goes on, the failure is not cached.
        Directory.Delete(graph, true);
        Environment.SetEnvironmentVariable("FB_GRAPH_URL", "http://127.0.0.1:" + TestHost.FreePort() + "/");
        NetWorkData.FBImage = null;
        // As the Logo scene starts a linked device: another Facebook user asks to switch.
        NetWorkData.facebookLogin = 1;
        // The flag marks the device as already linked, so a login by another user asks to switch
        // first.
        FacebookManager.instance.FBLogin(null);
        Assert.Equal(StaticData.textSettings.CHANGE_FB, TestHost.Find("ConfirmWindow(Clone)/Text").GetComponent<NativeTextSprite>().text);
        TestHost.Tap("ConfirmWindow(Clone)/YesButton");
        TestHost.Until(() => NetWorkData.facebookLogin == 1 && NetWorkData.FBImage != null);
        // Switching gives 1002 a new Guid, stored in the map. With the picture request failing,
        // nothing is written to the cache.
        Assert.NotEqual(guid, GameGlobal.Guid);
        Assert.Equal(GameGlobal.Guid, GameGlobal.dictionaryFBtoGuid["1002"]);
        Assert.Equal("1002", FacebookManager.instance.facebookId);
        Assert.False(File.Exists(Path.Combine(cache, "1002.jpg")));

        // Off Home no window listens; the logout still unlinks.
        Application.LoadLevel(SceneType.BootStrap.ToString());
        // With no window listening, logout still clears the flag.
        FacebookManager.instance.FBLogout();
        Assert.Equal(0, NetWorkData.facebookLogin);
    }

    [Fact]
    public void FailedLoginSaysConnectErrorOnlyOnTheLogoScene()
    {
        Home();
        // A fresh manager's init times out: its late end starts no login, a later login starts again.
        UnityEngine.Object.Destroy(FacebookManager.instance.gameObject);
        EngineHost.Step();
        FacebookManager.instance.StartCoroutine("facebookLogonTimeoutCheck");
        EngineHost.Run(10f);
        FacebookManager.instance.OnInitComplete();
        Assert.DoesNotContain("FB.Login", TestHost.Output.ToString());
        int fallback = 0;
        FacebookManager.instance.delegateFBLogonFailed += () => fallback++;
        // Off the Logo scene, a failed login shows no window. On Logo it shows the connect error,
        // and No calls the failure delegate once.
        FacebookManager.instance.FBLogin(null);
        EngineHost.Step();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ConfirmWindow>());
        LoadingView.currentScene = SceneType.Logo;
        FacebookManager.instance.FBLogin(null);
        EngineHost.Step();
        Assert.Equal(StaticData.textSettings.CONNECT_FB_ERROR, TestHost.Find("ConfirmWindow(Clone)/Text").GetComponent<NativeTextSprite>().text);
        TestHost.Tap("ConfirmWindow(Clone)/NoButton");
        Assert.Equal(1, fallback);
    }

    [Fact]
    public void ChooseLogonButtonsCallTheirDelegatesAndAmazonIsHidden()
    {
        Home();
        var choose = Page<ChooseLogon>("ChooseLogon");
        var called = new List<string>();
        choose.delegateFBLogon = () => called.Add("fb");
        choose.delegateGuest = () => called.Add("guest");
        choose.delegateGooglePlus = () => called.Add("g+");
        // Taps Facebook, Guest and Google Plus in that order, and each runs only its own delegate.
        foreach (string b in new[] { "Facebook", "Guest", "GooglePlus" })
        {
            TestHost.Tap("ChooseLogon(Clone)/" + b);
        }
        Assert.Equal(new[] { "fb", "guest", "g+" }, called);
        Assert.False(Active("ChooseLogon(Clone)/Amazon"));
    }

    [Fact]
    public void NameIsRejectedWhenEmptyOddOrLongThenAccepted()
    {
        Home();
        var page = Page<PutNamePage>("PutNamePage");
        int next = 0;
        page.delegateNext = () => next++;
        var input = TestHost.Find("PutNamePage(Clone)/InputBar").GetComponent<UITextInput>();
        var tips = StaticData.textSettings;
        // An empty name gets the name tip. A name with "#" or 21 characters breaks the limits, and
        // each is dismissed with Yes.
        foreach (var c in new[] { new[] { " ", tips.UPDATE_NAME_TIPS }, new[] { "Bob#1", tips.UPDATE_NAME_LIMITS }, new[] { new string('a', 21), tips.UPDATE_NAME_LIMITS } })
        {
            input.text = c[0];
            TestHost.Tap("PutNamePage(Clone)/Next");
            Assert.Equal(c[1], TestHost.Find("ConfirmWindow(Clone)/Text").GetComponent<NativeTextSprite>().text);
            TestHost.Tap("ConfirmWindow(Clone)/YesButton");
        }
        Assert.Equal(0, next);
        // 20 characters, with an apostrophe, dots, spaces and digits, passes and is stored.
        input.text = "Bob O'Neil Jr. 77777";
        TestHost.Tap("PutNamePage(Clone)/Next");
        Assert.Equal(1, next);
        Assert.Equal("Bob O'Neil Jr. 77777", GameGlobal.registerName);
    }

    [Fact]
    public void HeroPagesRunFromZeroToThreeAndNextStoresTheIndex()
    {
        Home();
        Page<ChooseHeroType>("ChooseHeroType");
        const string p = "ChooseHeroType(Clone)/";
        // Three right taps reach the last page, index 3, and hide the right arrow.
        for (int i = 0; i < 3; i++)
        {
            TestHost.Tap(p + "RightArrow");
        }
        Assert.False(Active(p + "RightArrow"));
        Assert.Equal(StaticData.textSettings.TITLE_NAME_ARRAY[3], TestHost.Find(p + "Text1").GetComponent<NativeTextSprite>().text);
        Assert.Equal("hero_icon3", TestHost.Find(p + "Icon").GetComponent<Sprite>().region.name);
        // One left tap back to index 2, which Start stores.
        TestHost.Tap(p + "LeftArrow");
        TestHost.Tap(p + "StartButton");
        Assert.Equal(2, GameGlobal.registerImageIndex);
        Assert.True(Active(p + "LeftArrow") && Active(p + "RightArrow"));
    }
}
