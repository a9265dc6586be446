// Stand-in for the JSONObject library: a small JSON reader (object fields and booleans).
using System;
using System.Collections.Generic;
using System.Text;

public class JSONObject
{
    public bool b;
    Dictionary<string, JSONObject> _fields;

    JSONObject()
    {
    }

    /// <summary>
    /// maxDepth, storeExcessLevels and strict are ignored.
    /// </summary>
    public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
    {
        int i = 0;
        if (str != null)
        {
            Parse(str, ref i);
        }
    }

    public static implicit operator bool(JSONObject o)
    {
        return (object)o != null;
    }

    public JSONObject GetField(string name)
    {
        JSONObject field;
        return _fields != null && _fields.TryGetValue(name, out field) ? field : null;
    }

    void Parse(string s, ref int i)
    {
        Skip(s, ref i);
        if (i >= s.Length)
        {
            return;
        }
        char c = s[i];
        if (c == '{' || c == '[')
        {
            if (c == '{')
            {
                _fields = new Dictionary<string, JSONObject>();
            }
            for (i++, Skip(s, ref i); i < s.Length && s[i] != '}' && s[i] != ']'; Skip(s, ref i))
            {
                string key = null;
                if (c == '{')
                {
                    key = ReadString(s, ref i);
                    Skip(s, ref i);
                    i++;
                }
                JSONObject value = new JSONObject();
                value.Parse(s, ref i);
                // Array items are parsed only to move past them; unlike the library, no list of
                // them is kept.
                if (key != null)
                {
                    _fields[key] = value;
                }
                Skip(s, ref i);
                if (i < s.Length && s[i] == ',')
                {
                    i++;
                }
            }
            i++;
        }
        else if (c == '"')
        {
            // String values are dropped, where the library keeps them in str.
            ReadString(s, ref i);
        }
        else
        {
            int start = i;
            while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0)
            {
                i++;
            }
            // Numbers and null give b false and keep no number, unlike the library's n field.
            b = s.Substring(start, i - start) == "true";
        }
    }

    static void Skip(string s, ref int i)
    {
        while (i < s.Length && char.IsWhiteSpace(s[i]))
        {
            i++;
        }
    }

    static string ReadString(string s, ref int i)
    {
        StringBuilder sb = new StringBuilder();
        for (i++; i < s.Length && s[i] != '"'; i++)
        {
            if (s[i] == '\\' && ++i < s.Length)
            {
                char e = s[i];
                if (e == 'u' && i + 4 < s.Length)
                {
                    sb.Append((char)Convert.ToInt32(s.Substring(i + 1, 4), 16));
                    i += 4;
                }
                else
                {
                    sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e == 'r' ? '\r' : e == 'b' ? '\b' : e == 'f' ? '\f' : e);
                }
            }
            else
            {
                sb.Append(s[i]);
            }
        }
        i++;
        return sb.ToString();
    }
}
