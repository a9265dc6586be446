// Stand-in for the Unity engine (UnityEngine): EngineHost, the host's handle on the engine (the only non-Unity API).
using System;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Called by LoadLevel with the level name after the old scene is gone; creates the scene's root objects.</summary>
        public static Func<string, GameObject[]> SceneBuilder;
        public static Action<string> Output = Console.WriteLine;
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool QuitRequested;

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame destroys.</summary>
        public static void Step(float dt = 1f / 30) => Engine.Step(dt);
        public static void Run(float seconds)
        {
            for (var t = 0f; t < seconds - 1e-4f; t += 1f / 30) Step();
        }
        public static void Reset() { Engine.Reset(); QuitRequested = false; AndroidJavaObject.Answers.Clear(); }
        /// <summary>The device's answer to a Java method from now on (e.g. "isHeld", true).</summary>
        public static void JavaAnswer(string method, object value) => AndroidJavaObject.Answers[method] = value;
        /// <summary>The device calls a listener the game handed to Java (the last one of that interface).</summary>
        public static void JavaCallback(string javaInterface, string method, params object[] args)
        {
            Output("[Android] callback " + javaInterface + "." + method);
            AndroidJavaObject.Proxies.FindLast(p => p.javaInterface == javaInterface).Invoke(method, args);
        }
        public static void Touch(Vector2 screenPosition, TouchPhase phase) => Input.Queue(screenPosition, phase);
        public static void PressKey(KeyCode key) => Input.QueueKey(key);
    }
}
