/*
 * Drives the game without a device. Main sets BuildScene as EngineHost's scene builder, boots the
 * BootStrap level, then reads one command per line from a file or the console and hands each to
 * Run. Run turns commands into screen touches, key presses, reflective calls and static
 * assignments, and advances the frame loop after each one so its effects appear. Call keeps its
 * last result in _last, which "call ." and "." arguments reuse. Find locates objects by root name
 * and slash path among active roots, and PrintScreen walks those same roots to print names, text,
 * images and touch state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part for the game. Builds each scene's root objects, runs the frame loop,
/// turns typed commands into touches and calls, and prints what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the result of the last Call that returned a value or read a property or field. It
    /// starts null, so "call ." before any result fails on GetType.
    /// </summary>
    private static object _last;

    public static int Main(string[] args)
    {
        // This is set before Boot loads the first level.
        EngineHost.SceneBuilder = BuildScene;
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // Typed commands: the first screen shows at once.
        bool any = args.Length == 0 && !Console.IsInputRedirected;
        if (any)
        {
            Boot(true);
        }
        string line;
        // Reading stops at end of input, or after a quit command sets QuitRequested.
        while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped and do not trigger the boot.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (!any)
            {
                // Booting here without printing lets the echoed command come straight after the
                // boot.
                Boot(false);
                any = true;
            }
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown by the invoked member in
                // TargetInvocationException, so the inner one is printed instead. Any error is
                // printed and the loop goes on to the next line.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }
        if (!any)
        {
            Boot(true);
        }
        return 0;
    }

    /// <summary>
    /// The game's first scene is BootStrap: its UI boots the game and goes on to Logo, where the
    /// player signs in, by itself.
    /// </summary>
    private static void Boot(bool show)
    {
        // The level is loaded by its SceneType name, which BuildScene parses back. Run(2f) then
        // advances the frame loop, as "wait 2" would.
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(2f);
        if (show)
        {
            PrintScreen();
        }
    }

    /// <summary>
    /// The root objects of a scene: its UI camera and the loader of the scene's UI prefab.
    /// </summary>
    private static GameObject[] BuildScene(string level)
    {
        // The level name must be a SceneType name, or Enum.Parse throws.
        SceneType scene = (SceneType)Enum.Parse(typeof(SceneType), level);
        var camera = new GameObject("Camera2D");
        // Camera is added before Camera2D, which requires it. 320 is half the 640-unit height, the
        // same value Camera2D.Awake sets.
        camera.AddComponent<Camera>().orthographicSize = 320;
        camera.AddComponent<Camera2D>();
        var loader = new GameObject("SceneUILoader");
        // Home maps to the Menu UI, Battle to Battle, Logo to Logo, and every other scene,
        // BootStrap included, to the BootStrap UI.
        loader.AddComponent<ScenceUILoader>().uiName = scene == SceneType.Home ? SceneUI.Menu
            : scene == SceneType.Battle ? SceneUI.Battle : scene == SceneType.Logo ? SceneUI.Logo : SceneUI.BootStrap;
        return new[] { camera, loader };
    }

    private static void Run(string line)
    {
        // Every command word is w[0]. A missing argument throws IndexOutOfRangeException, which
        // Main prints.
        string[] w = Split(line);
        switch (w[0])
        {
            case "load":
                // Only one frame runs after starting the load; later wait commands advance it
                // further.
                LoadingView.LoadLevelAsync((SceneType)Enum.Parse(typeof(SceneType), w[1]));
                EngineHost.Step();
                break;
            case "wait":
                // float.Parse here uses the current culture, unlike the invariant-culture parsing
                // in Convert.
                EngineHost.Run(float.Parse(w[1]));
                break;
            case "tap":
                // A tap is two frames at the same point: Began, then Ended. The object's position
                // is read again for each.
                Touch(At(w[1]), TouchPhase.Began, 0, 0);
                Touch(At(w[1]), TouchPhase.Ended, 0, 0);
                break;
            case "press":
                Touch(At(w[1]), TouchPhase.Began, 0, 0);
                break;
            case "release":
                Touch(At(w[1]), TouchPhase.Ended, 0, 0);
                break;
            case "drag":
                // Example: "drag Button 100 0" sends Began at the centre, Moved at +20, +40, +60,
                // +80 and +100 in x, then Ended at +100. That is seven frames in all.
                float dx = float.Parse(w[2]), dy = float.Parse(w[3]);
                Vector3 start = At(w[1]);
                Touch(start, TouchPhase.Began, 0, 0);
                for (int i = 1; i <= 5; i++)
                {
                    Touch(start, TouchPhase.Moved, dx * i / 5, dy * i / 5);
                }
                Touch(start, TouchPhase.Ended, dx, dy);
                break;
            case "key":
                // w[1] must be a KeyCode name, such as Escape. One frame runs after the press.
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                EngineHost.Step();
                break;
            case "call":
                Call(w);
                break;
            case "set":
                // "set Type.Member value" splits at the last dot, so a namespace stays part of the
                // type name. A field is tried before a property, and the value is assigned with a
                // null target, so only static members work. If neither exists, property is null
                // and a NullReferenceException is printed.
                int dot = w[1].LastIndexOf('.');
                Type owner = FindType(w[1].Substring(0, dot));
                FieldInfo field = owner.GetField(w[1].Substring(dot + 1));
                PropertyInfo property = owner.GetProperty(w[1].Substring(dot + 1));
                if (field != null)
                {
                    field.SetValue(null, Convert(w[2], field.FieldType));
                }
                else
                {
                    property.SetValue(null, Convert(w[2], property.PropertyType));
                }
                break;
            case "print":
                PrintScreen();
                break;
            case "quit":
                // Main stops reading after the current line.
                EngineHost.QuitRequested = true;
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// Double quotes toggle between quoted and unquoted parts. Example: call Foo.Bar "a b" 3 gives
    /// call, Foo.Bar, a b, 3. Quoted text keeps its spaces, and an empty pair of quotes gives an
    /// empty word.
    /// </summary>
    private static string[] Split(string line)
    {
        var words = new List<string>();
        bool quoted = false;
        foreach (string part in line.Split('"'))
        {
            if (quoted)
            {
                words.Add(part);
            }
            else
            {
                words.AddRange(part.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            }
            quoted = !quoted;
        }
        return words.ToArray();
    }

    /// <summary>
    /// A finger at the object's centre (plus an offset) for one frame.
    /// </summary>
    private static Vector3 At(string path)
    {
        // This is the centre of the object in world units. Touch turns it into screen pixels.
        return Find(path).transform.position;
    }

    private static void Touch(Vector3 world, TouchPhase phase, float dx, float dy)
    {
        // Adding half the screen size undoes Camera2D.ScreenToWorld. On a 960 x 640 screen, world
        // (-100, 50) becomes screen (380, 370).
        EngineHost.Touch(new Vector2(world.x + dx + Screen.width / 2f, world.y + dy + Screen.height / 2f), phase);
        EngineHost.Step();
    }

    private static IEnumerable<Transform> Roots()
    {
        // Only parentless objects that are active themselves count as roots, for both Find and
        // PrintScreen.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.gameObject.activeSelf);
    }

    private static GameObject Find(string path)
    {
        // "Root/Child/Grand" splits into the root name and "Child/Grand", which goes to
        // Transform.Find. Several roots may share a name; the first one under which the rest
        // resolves wins. If none does, this throws.
        string[] parts = path.Split(new[] { '/' }, 2);
        foreach (Transform root in Roots().Where(t => t.name == parts[0]))
        {
            Transform found = parts.Length == 1 ? root : root.Find(parts[1]);
            if (found != null)
            {
                return found.gameObject;
            }
        }
        throw new ArgumentException("no object at " + path);
    }

    private static Type FindType(string name)
    {
        // The game's assembly is searched before the engine's. A full name is tried first, then
        // the first type in GetTypes order whose short name matches.
        foreach (Assembly assembly in new[] { typeof(ScenceUILoader).Assembly, typeof(GameObject).Assembly })
        {
            Type type = assembly.GetType(name) ?? assembly.GetTypes().FirstOrDefault(t => t.Name == name);
            if (type != null)
            {
                return type;
            }
        }
        throw new ArgumentException("no type " + name);
    }

    /// <summary>
    /// call Type.Member args | call . Member args | call @path Component.Member args
    /// </summary>
    private static void Call(string[] w)
    {
        object target;
        Type type;
        string member;
        int first;
        // "call ." invokes an instance member on _last, found through its runtime type.
        if (w[1] == ".")
        {
            target = _last;
            type = target.GetType();
            member = w[2];
            first = 3;
        }
        else if (w[1].StartsWith("@"))
        {
            // "@path Type.Member" targets the component of that type on the object found at path.
            int dot = w[2].LastIndexOf('.');
            type = FindType(w[2].Substring(0, dot));
            target = Find(w[1].Substring(1)).GetComponent(type);
            member = w[2].Substring(dot + 1);
            first = 3;
        }
        else
        {
            int dot = w[1].LastIndexOf('.');
            type = FindType(w[1].Substring(0, dot));
            target = null;
            member = w[1].Substring(dot + 1);
            first = 2;
        }
        string[] args = w.Skip(first).ToArray();
        // Static lookups include FlattenHierarchy, so public static members inherited from a base
        // class are found too.
        BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
        // "new" calls a constructor; a params array takes the remaining arguments.
        Func<ParameterInfo, bool> rest = p => p.IsDefined(typeof(ParamArrayAttribute));
        // A member fits when its required parameters (not optional, not params) number at most the
        // argument count, and it either has at least as many parameters as arguments or has a
        // params array. Example: M(int a, int b = 0) fits one or two arguments, but not zero or
        // three. The first member that fits wins, in declaration order, whatever the argument
        // types are.
        Func<MethodBase, bool> fits = m => m.GetParameters().Count(p => !p.IsOptional && !rest(p)) <= args.Length && (m.GetParameters().Length >= args.Length || m.GetParameters().Any(rest));
        MethodBase method = member == "new" ? type.GetConstructors().FirstOrDefault(fits) : type.GetMethods(flags).FirstOrDefault(m => m.Name == member && fits(m));
        if (method != null)
        {
            ParameterInfo[] ps = method.GetParameters();
            // A params parameter takes every remaining argument, converted as object. Optional
            // parameters with no argument get Type.Missing, which makes reflection use their
            // declared default.
            object[] values = ps.Select((p, i) => rest(p) ? args.Skip(i).Select(a => Convert(a, typeof(object))).ToArray() : i < args.Length ? Convert(args[i], p.ParameterType) : Type.Missing).ToArray();
            object result = method is ConstructorInfo c ? c.Invoke(values) : method.Invoke(target, values);
            // Constructors and non-void methods replace _last, even with null. Void methods leave
            // _last unchanged.
            if (method is ConstructorInfo || ((MethodInfo)method).ReturnType != typeof(void))
            {
                _last = result;
            }
            else
            {
                Console.WriteLine("=> (nothing)");
                EngineHost.Step();
                return;
            }
        }
        else
        {
            // When no method matches, a property is read first, then a field. If neither exists,
            // GetField returns null and a NullReferenceException is printed.
            PropertyInfo property = type.GetProperty(member, flags);
            _last = property != null ? property.GetValue(target) : type.GetField(member, flags).GetValue(target);
        }
        Console.WriteLine("=> " + (_last ?? "null"));
        EngineHost.Step();
    }

    private static void Callback(string name, object[] args)
    {
        // The delegates built in Convert call this, printing the argument's text as the name,
        // followed by the call's arguments.
        Console.WriteLine(name + "(" + string.Join(", ", args) + ")");
    }

    /// <summary>
    /// The order of checks matters. "null" gives null for any type. Enums are parsed before "." is
    /// checked, so "." for an enum parameter makes Enum.Parse throw.
    /// </summary>
    private static object Convert(string value, Type type)
    {
        if (value == "null")
        {
            return null;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, value);
        }
        if (value == ".")
        {
            return _last;
        }
        if (type == typeof(Type))
        {
            return FindType(value);
        }
        if (type == typeof(Vector2) || type == typeof(Vector3))
        {
            // A trailing 0 is appended, so "1,2" becomes [1, 2, 0]. That gives Vector3(1, 2, 0),
            // and "5" gives Vector2(5, 0).
            float[] v = value.Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).Concat(new[] { 0f }).ToArray();
            return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            // For a UnityEngine.Object parameter, the argument is a Resources path.
            return Resources.Load(value);
        }
        if (typeof(Delegate).IsAssignableFrom(type))
        {
            // A callback that prints its name and arguments when called.
            ParameterExpression[] ps = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            // Example: an Action<int> argument written as onDone, when invoked with 5, prints
            // "onDone(5)".
            return Expression.Lambda(type, Expression.Call(typeof(Program).GetMethod(nameof(Callback), BindingFlags.NonPublic | BindingFlags.Static),
                Expression.Constant(value), Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))))), ps).Compile();
        }
        // Anything else goes through ChangeType with the invariant culture, so decimals use a dot.
        return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The active objects, front to back as the tree holds them, with text, image and touch state.
    /// </summary>
    private static void PrintScreen()
    {
        Console.WriteLine("--- screen: " + LoadingView.currentScene + " ---");
        foreach (Transform root in Roots())
        {
            Print(root, 0);
        }
        Console.WriteLine("---");
    }

    private static void Print(Transform t, int depth)
    {
        // An inactive object is skipped together with all of its children.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        string line = new string(' ', depth * 2) + t.name;
        var text = t.GetComponent<NativeTextSprite>();
        if (text != null)
        {
            line += " \"" + text.text + "\"";
        }
        var sprite = t.GetComponent<Sprite>();
        // A Sprite with no region has no image to show, so nothing is added for it.
        if (sprite != null && sprite.region != null)
        {
            line += " [" + sprite.region.name + "]";
        }
        var touch = t.GetComponent<TouchableObject>();
        if (touch != null)
        {
            // A touch counts as touchable only when isTouchAble is set and the component is
            // enabled.
            line += touch.isTouchAble && touch.enabled ? " (touchable)" : " (untouchable)";
        }
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1);
        }
    }
}
