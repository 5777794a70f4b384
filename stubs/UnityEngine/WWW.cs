// Stand-in for the Unity engine (UnityEngine.WWW, WWWForm): loads file paths and file:// at once, http(s):// in the background with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// A download. `yield return www` waits until isDone. On success error is null; a failed HTTP status gives
    /// error "404 Not Found" (the body is still kept); responseHeaders has upper-case names and "STATUS".
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        readonly object m_Lock = new object();
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        bool m_IsDone;
        string m_Error;
        byte[] m_Bytes = new byte[0];
        Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        Texture2D m_Texture;
        AudioClip m_AudioClip;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
                StartHttp(url, postData, headers);
            else
                LoadFile(url);
        }

        public string url { get; private set; }

        public bool isDone { get { lock (m_Lock) return m_IsDone; } }

        /// <summary>
        /// Unity reports fractional download progress from 0 to 1; this stub gives only 0 until the
        /// request finishes and 1 after.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        public string error { get { lock (m_Lock) return m_Error; } }

        public byte[] bytes { get { lock (m_Lock) return m_Bytes; } }

        /// <summary>
        /// Unity counts bytes as they arrive; here an HTTP request reads 0 until Fetch stores the
        /// whole body at the end.
        /// </summary>
        public int bytesDownloaded { get { return bytes.Length; } }

        public string text
        {
            get
            {
                byte[] data = bytes;
                int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, start, data.Length - start);
            }
        }

        public Dictionary<string, string> responseHeaders { get { lock (m_Lock) return m_Headers; } }

        /// <summary>A texture made from the bytes (PNG/JPEG); the same one on each call.</summary>
        public Texture2D texture
        {
            get
            {
                // Unity builds a new Texture2D on every read of texture; this stub builds one once
                // and returns that same object afterwards, so changes made to it persist across
                // reads.
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(bytes);
                }
                return m_Texture;
            }
        }

        /// <summary>A clip whose length comes from a WAV header (other data gives an empty clip).</summary>
        public AudioClip audioClip
        {
            get
            {
                if (m_AudioClip == null)
                {
                    byte[] d = bytes;
                    int channels = 1, rate = 44100, samples = 0;
                    // Unity decodes the downloaded audio, but this stub only reads the channel
                    // count, sample rate and bit depth at the fixed offsets of a 44-byte WAV
                    // header to size the clip, and passes no sample data to AudioClip.Create.
                    if (d.Length >= 44 && d[0] == 'R' && d[1] == 'I' && d[2] == 'F' && d[3] == 'F')
                    {
                        channels = Math.Max(1, (int)BitConverter.ToInt16(d, 22));
                        rate = BitConverter.ToInt32(d, 24);
                        int bits = Math.Max(8, (int)BitConverter.ToInt16(d, 34));
                        samples = (d.Length - 44) / (channels * bits / 8);
                    }
                    m_AudioClip = AudioClip.Create(Path.GetFileNameWithoutExtension(url ?? ""), samples, channels, rate, false);
                }
                return m_AudioClip;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose() { m_Cancel.Cancel(); }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }

        /// <summary>Form encoding: spaces as '+', other reserved bytes as %xx (lower-case hex).</summary>
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                    sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' ')); }

        void LoadFile(string url)
        {
            string path = url ?? "";
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(path.Substring(7));
                // "file:///C:/x" on Windows: drop the slash before the drive letter.
                if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
            }
            try
            {
                m_Bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_Error = "Couldn't open file " + path + ": " + e.Message;
            }
            m_IsDone = true;
        }

        void StartHttp(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            string contentType = "application/x-www-form-urlencoded";
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            Task.Run(() => Fetch(request));
        }

        async Task Fetch(HttpRequestMessage request)
        {
            Dictionary<string, string> received = new Dictionary<string, string>();
            byte[] body = new byte[0];
            string failure = null;
            try
            {
                using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                        received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
                        received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e is OperationCanceledException ? "Request aborted" : e.GetBaseException().Message;
            }
            lock (m_Lock)
            {
                m_Bytes = body;
                m_Headers = received;
                m_Error = failure;
                m_IsDone = true;
            }
        }
    }

    /// <summary>Form fields sent as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
