using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;

/// <summary>
/// Loads prefabs and assets from Resources, keeping each one loaded with cache on.
/// </summary>
public static class PrefabAssetManager
{
    private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

    public static Object Load(string path)
    {
        return Load(path, typeof(Object));
    }

    public static Object Load(string path, Type type, bool cache = true)
    {
        Object asset;
        if (cache && _cache.TryGetValue(path, out asset) && asset != null)
        {
            return asset;
        }
        asset = Resources.Load(path, type);
        if (cache)
        {
            _cache[path] = asset;
        }
        return asset;
    }
}
