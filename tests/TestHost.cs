/*
 * Sets up a game for xunit tests and drives it. Reset clears the engine, saved prefs, user data
 * and static UI flags, and gives each test a new temp data folder. It also installs a scene
 * builder that fills every loaded level with a camera and a scene UI loader. Find, Touch and Tap
 * send input by root-object path and by world position. Serve, GameServer and Until let a test
 * answer or wait for network calls over loopback. Test parallelization is off for the assembly
 * because all of this is static, process-wide state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests need of the host: a fresh engine and save folder, the scenes' root objects,
/// touches at objects and the printed output.
/// </summary>
public static class TestHost
{
    /// <summary>
    /// Collects every line EngineHost prints, through the delegate that Reset installs; Reset
    /// empties it, so it holds only the current test's output.
    /// </summary>
    public static readonly StringBuilder Output = new StringBuilder();

    public static void Reset()
    {
        EngineHost.Reset();
        // A new GUID on each call gives each test its own empty save folder under the temp path,
        // so files saved by an earlier test are not read back.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        PlayerPrefs.DeleteAll();
        UserInformation.GetDefaultUserData();
        TouchManager.SetAllTouchAble(true);
        AndroidIab.SetPaidForTest(false);
        GameGlobal.isBackEnable = true;
        HomeUIController.homeState = UIViewState.Home;
        // Unsets these variables so a test only reaches a server or mail host whose address it
        // sets itself, for example a URL returned by Serve or GameServer.
        foreach (string v in new[] { "GAME_SERVER_URL", "IAP_VERIFY_URL", "FB_USER_ID", "FB_GRAPH_DIR", "FB_GRAPH_URL", "SMTP_HOST", "SMTP_PORT" })
        {
            Environment.SetEnvironmentVariable(v, null);
        }
        Output.Clear();
        EngineHost.Output = line => Output.AppendLine(line);
        // Every level the engine loads is built from these two root objects. Enum.Parse throws on
        // a name outside SceneType. Home gets the Menu UI, Battle and Logo get their own, and any
        // other scene, BootStrap included, gets the BootStrap UI.
        EngineHost.SceneBuilder = level =>
        {
            var camera = new GameObject("Camera2D");
            camera.AddComponent<Camera2D>();
            var loader = new GameObject("SceneUILoader");
            SceneType scene = (SceneType)Enum.Parse(typeof(SceneType), level);
            loader.AddComponent<ScenceUILoader>().uiName = scene == SceneType.Home ? SceneUI.Menu
                : scene == SceneType.Battle ? SceneUI.Battle : scene == SceneType.Logo ? SceneUI.Logo : SceneUI.BootStrap;
            return new[] { camera, loader };
        };
    }

    public static GameObject Find(string path)
    {
        // Splits only at the first slash: "Menu(Clone)/HomePage/WeaponButton" gives the root name
        // "Menu(Clone)" and the child path "HomePage/WeaponButton". Among roots with that name,
        // the first that has the child path wins; First throws InvalidOperationException when none
        // has it.
        string[] parts = path.Split(new[] { '/' }, 2);
        return UnityEngine.Object.FindObjectsOfType<Transform>()
            .Where(t => t.parent == null && t.name == parts[0])
            .Select(t => parts.Length == 1 ? t : t.Find(parts[1]))
            .First(t => t != null).gameObject;
    }

    public static void Touch(Vector3 world, TouchPhase phase)
    {
        // Turns a world position into a screen position by adding half the screen size, so world
        // (0, 0) is the screen centre: on an 800 by 600 screen, world (30, 0) becomes (430, 300).
        // Z is dropped. One frame is stepped so the touch is handled before the next call.
        EngineHost.Touch(new Vector2(world.x + Screen.width / 2f, world.y + Screen.height / 2f), phase);
        EngineHost.Step();
    }

    public static void Tap(string path)
    {
        Vector3 world = Find(path).transform.position;
        // A Began and then an Ended at the same point, each in its own frame, makes a click with
        // no movement.
        Touch(world, TouchPhase.Began);
        Touch(world, TouchPhase.Ended);
    }

    /// <summary>
    /// A loopback game server: answers each request with answer(path, body) and adds
    /// "path body" to received.
    /// </summary>
    public static string Serve(Func<string, string, string> answer, List<string> received)
    {
        string url = "http://127.0.0.1:" + FreePort() + "/";
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // Requests are handled one at a time on a background thread, which loops for the life of
        // the process without keeping it alive.
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext c = listener.GetContext();
                string path = c.Request.Url.AbsolutePath, body = new StreamReader(c.Request.InputStream).ReadToEnd();
                // The lock guards received against the test thread's own use of the list. The body
                // is read in full before answer runs, and the reply goes back as UTF-8.
                lock (received) { received.Add(path + " " + body); }
                c.Response.Close(Encoding.UTF8.GetBytes(answer(path, body)), false);
            }
        }) { IsBackground = true }.Start();
        return url;
    }

    public static int FreePort()
    {
        // Port 0 lets the OS choose an unused loopback port; the probe is stopped at once so the
        // caller can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static string _gameServer;

    /// <summary>
    /// The game server stand-in (stubs/GameServer), started once in this process; its URL.
    /// </summary>
    public static string GameServer()
    {
        if (_gameServer == null)
        {
            int port = FreePort();
            // The GameServer assembly's entry point gets the port as its only argument and runs on
            // a background thread, so this call returns while it serves.
            new Thread(() => Assembly.Load("GameServer").EntryPoint.Invoke(null, new object[] { new[] { port.ToString() } })) { IsBackground = true }.Start();
            var sw = Stopwatch.StartNew();
            // Polls the active TCP listeners every 10 ms until the port is open, for 5 seconds at
            // most. The URL is cached even if the wait times out, so later calls do not start it
            // again.
            while (!IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == port) && sw.ElapsedMilliseconds < 5000) { Thread.Sleep(10); }
            _gameServer = "http://127.0.0.1:" + port + "/";
        }
        return _gameServer;
    }

    /// <summary>
    /// Runs frames until done (an answer from a server), five seconds at most.
    /// </summary>
    public static void Until(Func<bool> done)
    {
        var sw = Stopwatch.StartNew();
        // Each pass steps one frame and sleeps 2 ms, giving server threads time to answer. On
        // timeout it returns quietly, so the caller's asserts decide the outcome.
        while (!done() && sw.ElapsedMilliseconds < 5000) { EngineHost.Step(); Thread.Sleep(2); }
    }
}
