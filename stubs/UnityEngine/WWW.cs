// Stand-in for the Unity engine: WWW, real HTTP (System.Net.Http) on a background task, and file:// reads.
// A coroutine that yields a WWW resumes once isDone; WWW.PendingCount tells the host that requests are in flight.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(60) };
        static int s_Pending;

        volatile bool m_IsDone;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        long m_BytesDownloaded;
        Texture2D m_Texture;

        /// <summary>Number of HTTP requests still running on background tasks.</summary>
        public static int PendingCount { get { return Volatile.Read(ref s_Pending); } }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url != null && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                ReadFile(url);
                return;
            }
            Interlocked.Increment(ref s_Pending);
            Task.Run(() => Send(url, postData, headers));
        }

        public string url { get; private set; }
        public bool isDone { get { return m_IsDone; } }
        public override bool keepWaiting { get { return !m_IsDone; } }
        /// <summary>
        /// Jumps straight from 0 to 1 on completion, unlike Unity, which reports the fraction
        /// downloaded so far while the request runs.
        /// </summary>
        public float progress { get { return m_IsDone ? 1f : 0f; } }
        /// <summary>
        /// Likewise only 0 or 1 here, where Unity reports partial upload progress.
        /// </summary>
        public float uploadProgress { get { return m_IsDone ? 1f : 0f; } }
        public int bytesDownloaded { get { return (int)Interlocked.Read(ref m_BytesDownloaded); } }

        /// <summary>Null on success; "404 Not Found" style text on an HTTP error; the exception message otherwise.</summary>
        public string error { get { return m_IsDone ? m_Error : null; } }
        public byte[] bytes { get { return m_IsDone ? m_Bytes : new byte[0]; } }
        public string text { get { return m_IsDone ? DecodeText(m_Bytes) : string.Empty; } }

        /// <summary>Response headers, keys in upper case (looked up without regard to case); "STATUS" holds the status line.</summary>
        public Dictionary<string, string> responseHeaders
        {
            get { return m_IsDone ? m_ResponseHeaders : new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
        }

        /// <summary>A blank texture sized from the downloaded image (8x8 when the data is not an image).</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(8, 8) { name = Path.GetFileNameWithoutExtension(url ?? string.Empty) };
                    if (m_IsDone) m_Texture.LoadImage(m_Bytes);
                }
                return m_Texture;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (m_IsDone && tex != null) tex.LoadImage(m_Bytes);
        }

        /// <summary>
        /// Does nothing in this stub: a running request keeps going and still completes. Unity's
        /// Dispose aborts an unfinished download and frees the object's resources.
        /// </summary>
        public void Dispose() { }

        static string DecodeText(byte[] data)
        {
            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) return Encoding.UTF8.GetString(data, 3, data.Length - 3);
            return Encoding.UTF8.GetString(data);
        }

        void ReadFile(string fileUrl)
        {
            string path = Uri.UnescapeDataString(fileUrl.Substring(5).TrimStart('/'));
            if (Path.DirectorySeparatorChar == '/' || !(path.Length > 1 && path[1] == ':')) path = "/" + path;
            try
            {
                m_Bytes = File.ReadAllBytes(path);
                m_BytesDownloaded = m_Bytes.Length;
            }
            catch (Exception e)
            {
                m_Error = "Couldn't open file " + path + ": " + e.Message;
            }
            m_IsDone = true;
        }

        async Task Send(string requestUrl, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, requestUrl);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) && request.Content != null)
                        {
                            request.Content.Headers.Remove(h.Key);
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
                using (var response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    result["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var h in response.Headers.Concat(response.Content.Headers)) result[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    m_ResponseHeaders = result;
                    var buffer = new MemoryStream();
                    using (var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    {
                        var chunk = new byte[16384];
                        int n;
                        while ((n = await stream.ReadAsync(chunk, 0, chunk.Length).ConfigureAwait(false)) > 0)
                        {
                            buffer.Write(chunk, 0, n);
                            Interlocked.Add(ref m_BytesDownloaded, n);
                        }
                    }
                    m_Bytes = buffer.ToArray();
                    if ((int)response.StatusCode >= 400) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
            }
            finally
            {
                m_IsDone = true;
                Interlocked.Decrement(ref s_Pending);
            }
        }
    }
}
