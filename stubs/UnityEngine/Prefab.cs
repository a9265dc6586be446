// Stand-in for the Unity engine (UnityEngine): plain-text prefab reader (builds an inactive template, wires fields by reflection).
// Format: "Name [@x,y,z] [!inactive] : TypeA TypeB(args)"; 2-space indent = child; ".field = v" / "Type.field = v";
// values: numbers, bools, enums, x,y[,z[,w]] vectors/colours, strings (rest of line, \n = newline),
// null, "path:a/b" (or a bare path for GameObject/Component fields), "prefab:Res/Path", "region:name", space-separated lists.
// "+ Res/Path" inlines that prefab file's lines at this indent (paths in it stay relative to the outer root).
// region:name makes the field's type through its public static Placeholder(string) when it has one, else a new instance
// (ScriptableObject.CreateInstance for ScriptableObjects) whose "name" field/property is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// Builds an inactive prefab template from an indented text format, adding child objects and
    /// components line by line. Every field assignment is queued and run only after the last line,
    /// so any "path:" reference can find objects declared further down. Unity has no such reader,
    /// because its prefabs are serialized assets.
    /// </summary>
    internal static class Prefab
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static string[] Expand(string text, string indent)
        {
            return text.Replace("\r", "").Split('\n').SelectMany(l => l.Trim().StartsWith("+ ")
                ? Expand(System.IO.File.ReadAllText(System.IO.Path.Combine(EngineHost.ResourcesPath, l.Trim().Substring(2) + ".prefab")), indent + l.Substring(0, l.Length - l.TrimStart(' ').Length))
                : new[] { indent + l }).ToArray();
        }

        internal static GameObject Parse(string text, string file)
        {
            GameObject root = null;
            var stack = new List<GameObject>();
            var listed = new Dictionary<GameObject, List<Component>>();
            var wires = new List<Action>();
            var lines = Expand(text, "");
            for (var n = 0; n < lines.Length; n++)
            {
                var raw = lines[n];
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("//")) continue;
                var level = (raw.Length - raw.TrimStart(' ').Length) / 2;
                var where = file + ":" + (n + 1) + ": ";
                var owner = level > 0 && level <= stack.Count ? stack[level - 1] : null;
                var f = Regex.Match(line, @"^(\w*)\.(\w+)\s*=\s?(.*)$");
                if (f.Success)
                {
                    if (owner == null) throw new FormatException(where + "no object for " + line);
                    string tname = f.Groups[1].Value, member = f.Groups[2].Value, value = f.Groups[3].Value;
                    var target = tname.Length > 0 ? owner._comps.FirstOrDefault(c => c.GetType().Name == tname)
                        : listed[owner].Concat(owner._comps).FirstOrDefault(c => Member(c.GetType(), member) != null);
                    var mi = target == null ? null : Member(target.GetType(), member);
                    if (mi == null) throw new FormatException(where + "no field " + line);
                    wires.Add(() => Set(target, mi, Value(MemberType(mi), value, root, where)));
                    continue;
                }
                var colon = line.IndexOf(" :");
                if (colon < 0) colon = line.Length;
                var head = line.Substring(0, colon).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var obj = new GameObject(string.Join(" ", head.Where(h => !h.StartsWith("@") && h != "!inactive")), true);
                foreach (var h in head.Where(h => h.StartsWith("@"))) obj.transform.localPosition = Vec(h.Substring(1));
                if (level == 0) root = obj; else if (owner == null) throw new FormatException(where + "bad indent");
                else { obj.transform._parent = owner.transform; owner.transform._children.Add(obj.transform); }
                if (stack.Count > level) stack.RemoveRange(level, stack.Count - level);
                stack.Add(obj);
                listed[obj] = new List<Component>();
                var rest = colon < line.Length ? line.Substring(colon + 2) : "";
                foreach (Match m in Regex.Matches(rest, @"([\w.]+)(?:\(([^)]*)\))?"))
                {
                    var type = Engine.FindType(m.Groups[1].Value);
                    if (type == null || !typeof(Component).IsAssignableFrom(type)) throw new FormatException(where + "no component type " + m.Groups[1].Value);
                    var c = obj._comps.Find(x => x.GetType() == type && !listed[obj].Contains(x)) ?? obj.AddComponent(type);
                    listed[obj].Add(c);
                    if (!m.Groups[2].Success) continue;
                    var args = m.Groups[2].Value.Split(',');
                    var fields = Fields(type);
                    for (var i = 0; i < args.Length; i++) { var fi = fields[i]; var a = args[i].Trim(); wires.Add(() => fi.SetValue(c, Value(fi.FieldType, a, root, where))); }
                }
                if (head.Contains("!inactive")) obj._self = false;
            }
            foreach (var w in wires) w();
            return root;
        }

        static List<FieldInfo> Fields(Type t)
        {
            var l = new List<FieldInfo>();
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).OrderBy(f => f.MetadataToken));
            return l;
        }
        static MemberInfo Member(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var m = (MemberInfo)t.GetField(name, All | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (m != null) return m;
            }
            return null;
        }
        static Type MemberType(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        static void Set(object target, MemberInfo m, object v)
        {
            if (m is FieldInfo f) f.SetValue(target, v); else ((PropertyInfo)m).SetValue(target, v);
        }
        static Vector3 Vec(string s)
        {
            var p = s.Split(',').Select(F).ToArray();
            return new Vector3(p[0], p.Length > 1 ? p[1] : 0, p.Length > 2 ? p[2] : 0);
        }
        static float F(string s) => float.Parse(s.Trim(), CultureInfo.InvariantCulture);

        static object Value(Type t, string v, GameObject root, string where)
        {
            var elem = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elem != null)
            {
                var items = v.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => Value(elem, s, root, where)).ToArray();
                IList list = t.IsArray ? Array.CreateInstance(elem, items.Length) : (IList)Activator.CreateInstance(t);
                for (var i = 0; i < items.Length; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            if (t == typeof(string)) return v.Replace("\\n", "\n");
            if (v == "null" && !t.IsValueType) return null;
            if (t.IsEnum) return Enum.Parse(t, v.Trim());
            if (t == typeof(bool)) return bool.Parse(v.Trim());
            if (t.IsPrimitive) return Convert.ChangeType(v.Trim(), t, CultureInfo.InvariantCulture);
            var n = v.Contains(",") ? v.Split(',').Select(F).ToArray() : null;
            if (t == typeof(Vector3)) return Vec(v);
            if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            if (v.StartsWith("region:"))
            {
                var name = v.Substring(7);
                var ph = t.GetMethod("Placeholder", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                if (ph != null) return ph.Invoke(null, new object[] { name });
                var o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : Activator.CreateInstance(t, true);
                var m = Member(t, "name") ?? throw new FormatException(where + t.Name + " has no name");
                Set(o, m, name);
                return o;
            }
            GameObject go;
            if (v.StartsWith("prefab:")) go = Resources.Load(v.Substring(7), typeof(GameObject)) as GameObject;
            else
            {
                var p = v.StartsWith("path:") ? v.Substring(5) : v;
                go = p == "" || p == "." ? root : root.transform.Find(p)?.gameObject;
            }
            if (go == null) throw new FormatException(where + "not found: " + v);
            if (t == typeof(GameObject) || t == typeof(Object)) return go;
            return go.GetComponent(t) ?? throw new FormatException(where + "no " + t.Name + " on " + v);
        }
    }
}
