/*
 * Checks the data and network layer against real local sockets. It covers login and its failure
 * through NetworkCenter, the tables BootStrap reads, asset bundles loaded from a zip file URL, the
 * bundle download written to disk, and the presets DataForTest applies. ServeOnce starts an
 * HttpListener and answers one request on a worker task. It returns that request's path and body,
 * so a test can check what the game sent once the call has completed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Only loopback is used, with the trailing slash that HttpListener prefixes require.
    /// </summary>
    static string Url(int port) => "http://127.0.0.1:" + port + "/";

    /// <summary>Answers one request with the given bytes; gives the request's path and body.</summary>
    static Task<string> ServeOnce(HttpListener listener, byte[] answer)
    {
        // The listener starts before the task, so it is already accepting when the game sends.
        listener.Start();
        return Task.Run(() =>
        {
            HttpListenerContext ctx = listener.GetContext();
            // Path and body are joined by one space, so an empty body leaves a trailing space, as
            // the download test expects.
            string got = ctx.Request.Url.AbsolutePath + " " + new StreamReader(ctx.Request.InputStream).ReadToEnd();
            ctx.Response.OutputStream.Write(answer, 0, answer.Length);
            ctx.Response.Close();
            return got;
        });
    }

    [Fact]
    public void LoginPostsToTheServerAndCallsBackWithTheAccount()
    {
        TestHost.Reset();
        int port = TestHost.FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add(Url(port));
        Task<string> got = ServeOnce(listener, Encoding.UTF8.GetBytes("{\"Ok\":true,\"Guid\":\"g-2\",\"UserId\":42}"));
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url(port));
        GameGlobal.Guid = "g-1";
        bool called = false;
        // The posted body starts with the old Guid and Guest true; the answer replaces Guid and
        // sets FeedbackId from UserId.
        NetworkCenter.Login(() => called = true, true, false, false);
        TestHost.Until(() => called);

        Assert.True(called);
        Assert.StartsWith("/login {\"Guid\":\"g-1\",\"Guest\":true", got.Result);
        Assert.Equal("g-2", GameGlobal.Guid);
        Assert.Equal(42, GameGlobal.FeedbackId);
    }

    [Fact]
    public void ServerDownShowsTheNetworkErrorAndDoesNotCallBack()
    {
        TestHost.Reset();
        // A free port with nothing listening on it, so the login request fails.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url(TestHost.FreePort()));
        bool called = false;
        // The mask keeps a window's tap; once the error hides it, the windows take taps again.
        ConfirmWindow.GetInstance().ShowConfirmWindow("", null);
        NetWorkMask.Show();
        TestHost.Tap("ConfirmWindow(Clone)/OkButton");
        NetworkCenter.Login(() => called = true, true, false, true);
        // The wait ends when the mask goes, which happens once the failed request is handled.
        TestHost.Until(() => GameObject.Find("NetWorkMask") == null);
        TestHost.Tap("ConfirmWindow(Clone)/OkButton");

        Assert.False(called);
        Assert.Equal(StaticData.textSettings.NETWORK_ERROR, TestHost.Find("ConfirmWindow(Clone)/Text").GetComponent<NativeTextSprite>().text);
        Assert.Null(GameObject.Find("NetWorkMask"));
        Assert.NotNull(GameObject.Find("ConfirmWindow(Clone)"));
    }

    [Fact]
    public void BootReadsWaveAndLevelTablesAndUnknownLevelFallsBackToOne()
    {
        TestHost.Reset();
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Step();

        // Wave 100401 rewards at waves 2, 4, 6, 8 and 10, and five wave entries are read in all.
        Assert.Equal(new[] { 2, 4, 6, 8, 10 }, RewardWaveData.rewardWaveDictionnary[100401]);
        Assert.Equal(5, RewardWaveData.rewardWaveDictionnary.Count);
        UserLevelDataItem three = PlayerLevelData.GetUserLevelData(3);
        // Level 3's row gives exp 260, reward 300 and life 120.
        Assert.Equal((3, 260, 300, 120), (three.level, three.exp, three.reward, three.life));
        Assert.Equal(1, PlayerLevelData.GetUserLevelData(99).level);
        // Level 99 has no row, so it is logged and level 1 is returned.
        Assert.Contains("No User level Config:99", TestHost.Output.ToString());
    }

    [Fact]
    public void BundleIsCachedByUrlUnloadedAndABadUrlGivesNull()
    {
        TestHost.Reset();
        // A unique temporary name keeps repeated runs from sharing a file.
        string zip = Path.Combine(Path.GetTempPath(), "bundle-" + Guid.NewGuid().ToString("N") + ".zip");
        using (ZipArchive z = ZipFile.Open(zip, ZipArchiveMode.Create))
        using (var w = new StreamWriter(z.CreateEntry("Boss/Info.txt").Open()))
        {
            w.Write("boss");
        }
        string url = new Uri(zip).AbsoluteUri;
        var done = new List<AssetBundle>();
        var progress = new List<float>();
        // This is a baseline, since other bundles may already be cached.
        int count = AssetBundleManager.Count;

        AssetBundleManager.LoadAssetBundle(url, done.Add, progress.Add);
        TestHost.Until(() => done.Count == 1);
        AssetBundleManager.LoadAssetBundle(url, done.Add, progress.Add);
        TestHost.Until(() => done.Count == 2);

        Assert.Equal(2, done.Count);
        // The second load of the same URL returns the very same bundle object, and the cache grows
        // by one only.
        Assert.Same(done[0], done[1]);
        Assert.Same(done[0], AssetBundleManager.GetAssetBundle(url));
        // The entry Boss/Info.txt is loaded by its name without the extension.
        Assert.Equal("boss", ((TextAsset)done[0].Load("Boss/Info", typeof(TextAsset))).text);
        // The progress callback ends at 1.
        Assert.Equal(1f, progress[progress.Count - 1]);
        Assert.Equal(count + 1, AssetBundleManager.Count);

        AssetBundleManager.Unload(done[0], true);
        // Unload with true also removes the URL from the cache.
        Assert.False(AssetBundleManager.Contains(url));
        Assert.Equal(count, AssetBundleManager.Count);

        AssetBundleManager.LoadAssetBundle(url + ".missing", done.Add);
        TestHost.Until(() => done.Count == 3);
        // A missing file calls back with null and caches nothing.
        Assert.Null(done[2]);
        Assert.Equal(count, AssetBundleManager.Count);
    }

    [Fact]
    public void AssetBundleControlWritesTheDownloadedBundleAtStart()
    {
        TestHost.Reset();
        byte[] bytes = Encoding.UTF8.GetBytes("bundle bytes");
        using var listener = new HttpListener();
        // The component requests /site/Prefab_Boss0.unity3d from this fixed port.
        listener.Prefixes.Add("http://127.0.0.1:8080/site/");
        Task<string> got = ServeOnce(listener, bytes);
        // The folder is created first because the bundle file is written into it.
        Directory.CreateDirectory("Assets/DownLoadBundleTest");
        try
        {
            new GameObject("Download").AddComponent<AssetBundleControl>();
            TestHost.Until(() => File.Exists("Assets/DownLoadBundleTest/boss0.unity3d"));

            Assert.Equal(bytes, File.ReadAllBytes("Assets/DownLoadBundleTest/boss0.unity3d"));
            Assert.Equal("/site/Prefab_Boss0.unity3d ", got.Result);
        }
        finally
        {
            // Deleting the whole Assets folder removes the written bundle as well.
            Directory.Delete("Assets", true);
        }
    }

    [Fact]
    public void DataForTestPresetsTestData()
    {
        TestHost.Reset();
        var go = new GameObject("Test");
        // The object is inactive while the component is added, so its fields are set before it
        // runs; activating it applies them.
        go.SetActive(false);
        var data = go.AddComponent<DataForTest>();
        data.testTaskId = 100104;
        data.userLevel = 3;
        data.mainGunLevels = new[] { 1, 2, 3, 4, 5 };
        try
        {
            go.SetActive(true);

            Assert.True(GameGlobal.isTest);
            Assert.Equal(100104, GameGlobal.currentTaskID);
            // Activation also sets the tutorial step to 30 and gives 2000 coins along with the
            // chosen level and gun levels.
            Assert.Equal(30, TutorialsControler.GetCurrentStep());
            Assert.Equal(3, UserInformation.level);
            Assert.Equal(2000, UserInformation.coins);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, UserInformation.GetGunLevel(data.mainGun));
        }
        finally
        {
            // These statics are put back so later tests start from the normal task.
            GameGlobal.isTest = false;
            GameGlobal.currentTaskID = 100101;
        }
    }
}
