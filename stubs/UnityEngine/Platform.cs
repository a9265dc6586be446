// Stand-in for the Unity engine (UnityEngine): Application, Screen, SystemInfo, PlayerPrefs, Debug, Input, events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese = 6, English = 10, Unknown = 42 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Home = 278, Menu = 319 }

    public static class Application
    {
        /// <summary>
        /// Always English here, unlike Unity, which reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>GAME_DATA_DIR (default ./gamedata), created on demand.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "gamedata")).FullName;
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        /// <summary>
        /// Only logs the URL; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.Output("OpenURL: " + url);
        /// <summary>
        /// Only logs and sets QuitRequested for the host; Unity closes the application.
        /// </summary>
        public static void Quit() { EngineHost.Output("Application.Quit"); EngineHost.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 960 by 640 here; Unity reports the actual screen size.
        /// </summary>
        public static int width => 960;
        public static int height => 640;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed device details here, unlike Unity's, which come from the device.
        /// </summary>
        public static string deviceModel => "StandIn Device";
        public static string operatingSystem => "Android OS 4.4.2 / API-19";
        public static int systemMemorySize => 2048;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> _data;
        static string _file;
        static Dictionary<string, JsonElement> Data
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (_data == null || f != _file)
                {
                    _file = f;
                    _data = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f)) : new Dictionary<string, JsonElement>();
                }
                return _data;
            }
        }
        /// <summary>
        /// Each set writes the whole file at once, whereas Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, object v) { Data[key] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int def = 0) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : def;
        public static string GetString(string key, string def = "") => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : def;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() { var d = Data; File.WriteAllText(_file, JsonSerializer.Serialize(d)); }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Output(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => EngineHost.Output("Warning: " + message);
        public static void LogError(object message) => EngineHost.Output("Error: " + message);
        public static void LogException(Exception e) => EngineHost.Output("Exception: " + e);
    }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    /// <summary>Fed only by EngineHost.Touch / PressKey, each for one frame.</summary>
    public static class Input
    {
        static readonly List<Touch> _queued = new List<Touch>(), _now = new List<Touch>();
        static readonly HashSet<KeyCode> _keysQueued = new HashSet<KeyCode>(), _keys = new HashSet<KeyCode>();
        public static int touchCount => _now.Count;
        public static Touch GetTouch(int index) => _now[index];
        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key);

        internal static void Queue(Vector2 p, TouchPhase phase) => _queued.Add(new Touch { position = p, phase = phase });
        internal static void QueueKey(KeyCode key) => _keysQueued.Add(key);
        internal static void BeginFrame()
        {
            _now.Clear(); _now.AddRange(_queued); _queued.Clear();
            _keys.Clear(); _keys.UnionWith(_keysQueued); _keysQueued.Clear();
        }
        internal static void Clear() { _queued.Clear(); _now.Clear(); _keys.Clear(); _keysQueued.Clear(); }
    }
}

// Namespaces the game names in using directives.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class UserProfile { }
}
