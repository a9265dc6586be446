// Stand-in for the Unity engine (UnityEngine): Android bridge (AndroidJavaClass/Object/Proxy/Runnable) printing each call.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    /// <summary>Prints "[Android] Class.method(args)"; answers default values, "" and new stand-in objects; runs runOnUiThread's runnable.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string _class;
        internal AndroidJavaObject(string className, bool quiet) { _class = className; }
        public AndroidJavaObject(string className, params object[] args) : this(className, true) { Print("<init>", args); }
        void Print(string member, object[] args) =>
            EngineHost.Output("[Android] " + _class + "." + member + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a is string s ? "\"" + s + "\"" : a is AndroidJavaObject j ? j._class : a?.ToString() ?? "null")) + ")");
        internal static readonly System.Collections.Generic.List<AndroidJavaProxy> Proxies = new();
        internal static readonly System.Collections.Generic.Dictionary<string, object> Answers = new();
        T Answer<T>(string member, object[] args)
        {
            Print(member, args);
            Proxies.AddRange((args ?? new object[0]).OfType<AndroidJavaProxy>());
            // The runnable runs at once on the calling thread, where Unity would queue it on the
            // Android UI thread.
            if (member == "runOnUiThread") foreach (var r in args.OfType<AndroidJavaRunnable>()) r();
            if (Answers.TryGetValue(member, out var a)) return (T)Convert.ChangeType(a, typeof(T), CultureInfo.InvariantCulture);
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(member, true);
            return default;
        }
        public void Call(string method, params object[] args) => Answer<object>(method, args);
        public T Call<T>(string method, params object[] args) => Answer<T>(method, args);
        public void CallStatic(string method, params object[] args) => Answer<object>(method, args);
        public T CallStatic<T>(string method, params object[] args) => Answer<T>(method, args);
        public T GetStatic<T>(string field) => Answer<T>(field, null);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        /// <summary>Java calls the interface method: the method of that name (public or not), arguments converted to its parameters.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, params object[] args)
        {
            var m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            m.Invoke(this, m.GetParameters().Select((p, i) => args[i] is string s && p.ParameterType == typeof(AndroidJavaObject) ? new AndroidJavaObject(s, true)
                : args[i] is IConvertible && p.ParameterType != typeof(object) ? Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture) : args[i]).ToArray());
            return null;
        }
    }
}
