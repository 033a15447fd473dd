// Stand-in for Unity's WWW and WWWForm (UnityEngine): a real HTTP request through HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public partial class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        static readonly List<WWW> pending = new List<WWW>();
        // How long (real time) a frame waits at most for requests in flight.
        public static TimeSpan FrameWaitLimit { get; set; } = TimeSpan.FromSeconds(30);

        readonly Task task;
        byte[] data = new byte[0];
        string err;
        Texture2D tex;

        public string url { get; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var h in headers)
                {
                    if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            lock (pending) pending.Add(this);
            task = Send(req);
        }

        async Task Send(HttpRequestMessage req)
        {
            try
            {
                using HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false);
                data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                foreach (var h in resp.Headers.Concat(resp.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                responseHeaders["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception ex)
            {
                err = ex.InnerException?.Message ?? ex.Message;
            }
            finally
            {
                lock (pending) pending.Remove(this);
            }
        }

        public bool isDone => task.IsCompleted;
        /// <summary>
        /// Jumps from 0 to 1 when the task ends, unlike Unity, which reports fractional progress
        /// while the download runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;
        public int bytesDownloaded => isDone ? data.Length : 0;
        public string error => isDone ? err : null;
        public byte[] bytes => isDone ? data : new byte[0];
        public string text => isDone ? Encoding.UTF8.GetString(data) : "";
        public Texture2D texture { get { if (tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(bytes); } return tex; } }
        // A downloaded bundle holds none of the art: its assets are looked up and not found.
        public AssetBundle assetBundle { get { if (bundle == null && isDone && err == null) bundle = new AssetBundle(); return bundle; } }
        AssetBundle bundle;
        /// <summary>
        /// Does nothing, so a request in flight still completes, unlike Unity, which aborts it and
        /// frees its resources.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) => HttpUtility.UrlEncode(s ?? "");
        public static string UnEscapeURL(string s) => HttpUtility.UrlDecode(s ?? "");
        /// <summary>
        /// Ignores version and crc and always downloads anew, unlike Unity, which serves a cached
        /// copy of the same version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url);

        // The frame loop calls this first, so a request sent in one frame has its answer in the next.
        internal static void WaitForPending()
        {
            Task[] tasks;
            lock (pending) tasks = pending.Select(w => w.task).ToArray();
            if (tasks.Length > 0) Task.WaitAll(tasks, FrameWaitLimit);
        }
    }

    public partial class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        /// <summary>
        /// Sends the bytes as a UTF-8 text field of a url-encoded form and drops fileName and
        /// mimeType, unlike Unity, which makes the form multipart/form-data.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents) => AddField(fieldName, Encoding.UTF8.GetString(contents ?? new byte[0]));
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) => AddBinaryData(fieldName, contents);
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
    }
}
