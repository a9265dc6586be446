// Stand-in for the iTween library: moves, rotates and scales a GameObject over time in the frame loop.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Animates position, rotation or scale as a component that advances in Update, using a delay, an
/// ease, an optional Catmull-Rom path and callbacks sent through SendMessage. Starting a tween
/// removes any running tween of the same kind on that object.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these ease types exist here, while iTween offers many more.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInCubic,
        easeOutCubic,
        easeOutQuart,
        easeInOutSine,
        easeOutExpo,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeOutBounce
    }

    string _type;
    Hashtable _args;
    bool _from, _realTime, _local, _begun, _stopped;
    float _time, _delay, _elapsed, _lastReal;
    EaseType _ease = EaseType.easeOutExpo;
    Vector3 _start, _end;
    Vector3[] _path;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", false);
    }

    public static void MoveFrom(GameObject target, Vector3 position, float time)
    {
        MoveFrom(target, Hash("position", position, "time", time));
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", true);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, "moveby", false);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", true);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "rotate", false);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Dispose();
        }
    }

    static void Launch(GameObject target, Hashtable args, string type, bool from)
    {
        // A newer tween of the same kind replaces the running one.
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running._type == type)
            {
                running.Dispose();
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween._type = type;
        tween._args = args;
        tween._from = from;
        tween._delay = Num("delay", args, 0);
        tween._realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        tween._local = args.Contains("islocal") && (bool)args["islocal"];
        if (args.Contains("easetype"))
        {
            // iTween also accepts the ease type as a string name, but here a string value throws
            // an InvalidCastException.
            tween._ease = (EaseType)args["easetype"];
        }
        tween._lastReal = Time.realtimeSinceStartup;
        if (tween._delay <= 0)
        {
            tween.Begin();
        }
    }

    void Begin()
    {
        _begun = true;
        switch (_type)
        {
            case "scale":
                _start = transform.localScale;
                _end = Target(_start, "scale");
                break;
            case "rotate":
                _start = _local ? transform.localEulerAngles : transform.eulerAngles;
                _end = Target(_start, "rotation");
                _end = new Vector3(_start.x + Turn(_start.x, _end.x), _start.y + Turn(_start.y, _end.y), _start.z + Turn(_start.z, _end.z));
                break;
            default:
                _start = _local ? transform.localPosition : transform.position;
                // The "space" argument is ignored: the amount is added along world axes, or parent
                // axes with islocal. iTween's MoveBy moves along the object's own axes by default.
                _end = _type == "moveby" ? _start + (Vector3)_args["amount"] : Target(_start, "position");
                break;
        }
        if (_args.Contains("path"))
        {
            Vector3[] path = (Vector3[])_args["path"];
            int skip = path[0] == _start ? 1 : 0;
            // Control points: the start, the path, and one mirrored point at each end.
            _path = new Vector3[path.Length + 3 - skip];
            _path[1] = _start;
            Array.Copy(path, skip, _path, 2, path.Length - skip);
            _path[0] = _path[1] * 2 - _path[2];
            _path[_path.Length - 1] = _path[_path.Length - 2] * 2 - _path[_path.Length - 3];
            _end = _path[_path.Length - 2];
        }
        if (_from)
        {
            Vector3 swap = _start;
            _start = _end;
            _end = swap;
        }
        _time = Num("time", _args, 1);
        if (_args.Contains("speed"))
        {
            _time = Length() / Num("speed", _args, 1);
        }
        Apply(0);
    }

    void Update()
    {
        if (_stopped)
        {
            return;
        }
        float dt = _realTime ? Time.realtimeSinceStartup - _lastReal : Time.deltaTime;
        _lastReal = Time.realtimeSinceStartup;
        if (!_begun)
        {
            _delay -= dt;
            if (_delay > 0)
            {
                return;
            }
            Begin();
        }
        _elapsed += dt;
        float p = _time > 0 ? Mathf.Min(_elapsed / _time, 1) : 1;
        Apply(p);
        CallBack("onupdate");
        if (p >= 1)
        {
            Dispose();
            CallBack("oncomplete");
        }
    }

    void Dispose()
    {
        if (!_stopped)
        {
            _stopped = true;
            Destroy(this);
        }
    }

    void Apply(float p)
    {
        float e = p >= 1 ? 1 : Ease(p);
        Vector3 v = _path != null ? Spline(e) : _start + (_end - _start) * e;
        if (_type == "scale")
        {
            transform.localScale = v;
        }
        else if (_type == "rotate")
        {
            if (_local) transform.localEulerAngles = v; else transform.eulerAngles = v;
        }
        else if (_local)
        {
            transform.localPosition = v;
        }
        else
        {
            transform.position = v;
        }
    }

    /// <summary>
    /// Only "onupdate" and "oncomplete" are ever called; iTween's "onstart" callback is not
    /// supported.
    /// </summary>
    void CallBack(string key)
    {
        string method = _args[key] as string;
        if (method != null)
        {
            GameObject target = (_args[key + "target"] as GameObject) ?? gameObject;
            target.SendMessage(method, _args[key + "params"], SendMessageOptions.DontRequireReceiver);
        }
    }

    Vector3 Target(Vector3 current, string key)
    {
        Vector3 v = _args.Contains(key) ? (Vector3)_args[key] : current;
        return new Vector3(Num("x", _args, v.x), Num("y", _args, v.y), Num("z", _args, v.z));
    }

    float Length()
    {
        if (_path == null)
        {
            return Vector3.Distance(_start, _end);
        }
        float length = 0;
        Vector3 last = Spline(0);
        for (int i = 1; i <= 20 * _path.Length; i++)
        {
            Vector3 next = Spline(i / (20f * _path.Length));
            length += Vector3.Distance(last, next);
            last = next;
        }
        return length;
    }

    /// <summary>Catmull-Rom point at t (0..1) through the control points, as iTween paths go.</summary>
    Vector3 Spline(float t)
    {
        int sections = _path.Length - 3;
        int i = Math.Max(0, Math.Min((int)Math.Floor(t * sections), sections - 1));
        float u = t * sections - i;
        Vector3 a = _path[i], b = _path[i + 1], c = _path[i + 2], d = _path[i + 3];
        return ((-a + b * 3 - c * 3 + d) * (u * u * u) + (a * 2 - b * 5 + c * 4 - d) * (u * u) + (c - a) * u + b * 2) * 0.5f;
    }

    float Ease(float v)
    {
        const float s = 1.70158f, s2 = s * 1.525f;
        switch (_ease)
        {
            case EaseType.linear: return v;
            case EaseType.easeInCubic: return v * v * v;
            case EaseType.easeOutCubic: v--; return v * v * v + 1;
            case EaseType.easeOutQuart: v--; return 1 - v * v * v * v;
            case EaseType.easeInOutSine: return (1 - (float)Math.Cos(Math.PI * v)) / 2;
            case EaseType.easeOutExpo: return 1 - (float)Math.Pow(2, -10 * v);
            case EaseType.easeInBack: return v * v * ((s + 1) * v - s);
            case EaseType.easeOutBack: v--; return v * v * ((s + 1) * v + s) + 1;
            case EaseType.easeInOutBack:
                v *= 2;
                if (v < 1) return v * v * ((s2 + 1) * v - s2) / 2;
                v -= 2;
                return (v * v * ((s2 + 1) * v + s2) + 2) / 2;
            default:
                if (v < 1 / 2.75f) return 7.5625f * v * v;
                if (v < 2 / 2.75f) { v -= 1.5f / 2.75f; return 7.5625f * v * v + .75f; }
                if (v < 2.5f / 2.75f) { v -= 2.25f / 2.75f; return 7.5625f * v * v + .9375f; }
                v -= 2.625f / 2.75f;
                return 7.5625f * v * v + .984375f;
        }
    }

    static float Turn(float from, float to)
    {
        return ((to - from) % 360 + 540) % 360 - 180;
    }

    static float Num(string key, Hashtable args, float fallback)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
    }
}
