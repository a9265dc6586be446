// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset, AssetBundle, Texture2D, Shader, Camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        internal static void Clear() => _cache.Clear();
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>Prefab (.prefab), text (.txt/.bytes/...), image (.png) under EngineHost.ResourcesPath; blank placeholder textures.</summary>
        public static Object Load(string path, Type type)
        {
            type ??= typeof(Object);
            if (!_cache.TryGetValue(path, out var o) || !o)
            {
                o = Asset.Read(Path.Combine(EngineHost.ResourcesPath, path), path, p => File.Exists(p) ? File.ReadAllBytes(p) : null);
                // Where Unity gives null for a missing file, a texture request still returns a 2x2
                // texture named by the path.
                if (o == null && typeof(Texture).IsAssignableFrom(type)) o = new Texture2D(2, 2) { name = path };
                if (o != null) _cache[path] = o;
            }
            return Asset.As(o, type);
        }
        /// <summary>
        /// Nothing is unloaded, the cache is kept, and the operation is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { _done = true };
    }

    internal static class Asset
    {
        static readonly string[] Exts = { ".prefab", ".txt", ".bytes", ".json", ".xml", ".csv", ".png" };
        /// <summary>The asset of the first "&lt;path&gt;.&lt;ext&gt;" that read finds.</summary>
        internal static Object Read(string full, string name, Func<string, byte[]> read)
        {
            foreach (var ext in Exts)
            {
                var b = read(full + ext);
                if (b == null) continue;
                Object o;
                if (ext == ".prefab") o = Prefab.Parse(Encoding.UTF8.GetString(b), name);
                else if (ext == ".png") { var t = new Texture2D(2, 2); t.LoadImage(b); o = t; }
                else o = new TextAsset(b);
                o.name = Path.GetFileName(name);
                return o;
            }
            return null;
        }
        internal static Object As(Object o, Type type) =>
            type.IsInstanceOfType(o) ? o : o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        internal TextAsset(byte[] b) { _bytes = b; }
        public string text => new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true).ReadToEnd();
        public override string ToString() { return text; }
    }

    /// <summary>A folder or a zip of assets; Load(name) reads "&lt;name&gt;.txt|.bytes|.prefab|..." inside.</summary>
    public class AssetBundle : Object
    {
        string _dir;
        ZipArchive _zip;
        public static AssetBundle CreateFromFile(string path) =>
            Directory.Exists(path) ? new AssetBundle { _dir = path, name = path } : File.Exists(path) ? new AssetBundle { _zip = new ZipArchive(File.OpenRead(path)), name = path } : null;
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) => new AssetBundle { _zip = new ZipArchive(new MemoryStream(binary)) };
        byte[] Read(string p)
        {
            if (_dir != null) { p = Path.Combine(_dir, p); return File.Exists(p) ? File.ReadAllBytes(p) : null; }
            var e = _zip?.GetEntry(p) ?? _zip?.Entries.FirstOrDefault(x => x.FullName.EndsWith("/" + p));
            if (e == null) return null;
            using var s = e.Open();
            var m = new MemoryStream();
            s.CopyTo(m);
            return m.ToArray();
        }
        public Object Load(string name, Type type) => Asset.As(Asset.Read(name, name, Read), type ?? typeof(Object));
        /// <summary>
        /// unloadAllLoadedObjects is ignored: objects already loaded stay usable, where Unity with
        /// true destroys them.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { _zip?.Dispose(); _zip = null; _dir = null; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Art is blank: a texture keeps only its size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        static int BE(byte[] b, int o) => b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3];
        /// <summary>Takes the size of PNG data.</summary>
        public bool LoadImage(byte[] d)
        {
            // Only PNG headers are read; JPG data, which Unity also decodes, returns false and
            // leaves the size unchanged.
            if (d == null || d.Length < 24 || d[0] != 0x89 || d[1] != 'P') return false;
            width = BE(d, 16); height = BE(d, 20);
            return true;
        }
        /// <summary>A valid RGBA PNG of the (blank) pixels.</summary>
        public byte[] EncodeToPNG()
        {
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                for (var y = 0; y < height; y++) zs.Write(new byte[width * 4 + 1]);
            var o = new MemoryStream();
            o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            Chunk(o, "IHDR", Be(width).Concat(Be(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(o, "IDAT", z.ToArray());
            Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }
        static byte[] Be(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, byte[] data)
        {
            var td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(Be(data.Length)); s.Write(td);
            uint crc = 0xFFFFFFFF;
            foreach (var b in td) { crc ^= b; for (var k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
            s.Write(Be((int)~crc));
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> _all = new Dictionary<string, Shader>();
        /// <summary>
        /// Unlike Unity, which gives null for a shader it does not have, any name returns a shader,
        /// one per name.
        /// </summary>
        public static Shader Find(string name) { if (!_all.TryGetValue(name, out var s)) _all[name] = s = new Shader { name = name }; return s; }
    }

    /// <summary>Orthographic: orthographicSize*2 world units span the screen's height.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity's default size is 5; this stub starts at 320.
        /// </summary>
        public float orthographicSize = 320f;
    }
}
