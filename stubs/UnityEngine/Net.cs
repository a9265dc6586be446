// Stand-in for the Unity engine (UnityEngine): WWW over HttpClient (http/https, file://, scheme-less host:port/path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Runs on a background task; a coroutine yielding it resumes once isDone. Frames wait up to their own length for pending requests.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<WWW> _pending = new List<WWW>();
        readonly Task _task;
        byte[] _bytes = new byte[0];
        Texture2D _tex;
        public string url { get; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
        public bool isDone => _task.IsCompleted;
        /// <summary>
        /// Jumps from 0 to 1 on completion, with none of the partial values Unity reports while
        /// downloading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public byte[] bytes => _bytes;
        public string text => Encoding.UTF8.GetString(_bytes);
        public Texture2D texture { get { if (_tex == null) { _tex = new Texture2D(2, 2); _tex.LoadImage(_bytes); } return _tex; } }
        AssetBundle _bundle;
        public AssetBundle assetBundle => _bundle ??= _bytes.Length > 0 ? AssetBundle.CreateFromMemoryImmediate(_bytes) : null;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            _task = Task.Run(() => Fetch(url, postData, headers));
            lock (_pending) _pending.Add(this);
        }

        async Task Fetch(string u, byte[] post, Dictionary<string, string> headers)
        {
            try
            {
                if (u.StartsWith("file://")) { _bytes = File.ReadAllBytes(new Uri(u).LocalPath); return; }
                if (!u.Contains("://")) u = "http://" + u;
                var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, u);
                if (post != null) req.Content = new ByteArrayContent(post);
                foreach (var h in headers ?? new Dictionary<string, string>())
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var res = await _http.SendAsync(req);
                _bytes = await res.Content.ReadAsByteArrayAsync();
                responseHeaders["STATUS"] = "HTTP/" + res.Version + " " + (int)res.StatusCode + " " + res.ReasonPhrase;
                foreach (var h in res.Headers.Concat(res.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }

        /// <summary>Waits up to dt seconds (real time) for pending requests so net and frame time stay in step.</summary>
        internal static void WaitPending(float dt)
        {
            Task[] t;
            lock (_pending) { _pending.RemoveAll(w => w.isDone); t = _pending.Select(w => w._task).ToArray(); }
            if (t.Length > 0) Task.WaitAll(t, TimeSpan.FromSeconds(dt));
        }
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
        /// <summary>
        /// Empty here: the request runs to its end, whereas Unity's Dispose aborts one in progress.
        /// </summary>
        public void Dispose() { }
    }
}
