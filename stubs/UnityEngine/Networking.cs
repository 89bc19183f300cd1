// Stand-in for the Unity engine: UnityWebRequest over HttpClient (and file:// read from disk), asset bundles, WWW.EscapeURL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class WWW
    {
        public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s);
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
        public string contentType { get; set; } = "application/octet-stream";
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        internal byte[] data;
        public string text => data == null ? "" : Encoding.UTF8.GetString(data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        // The bundle's file is read as is; the bundle stands in by its name and gives blank assets.
        public static AssetBundle GetContent(UnityWebRequest www) =>
            www.downloadHandler is DownloadHandlerAssetBundle h && h.data != null && !www.isNetworkError && www.responseCode < 400
                ? new AssetBundle { name = Path.GetFileName(www.url) } : null;
    }

    public static class UnityWebRequestAssetBundle
    {
        /// <summary>
        /// The crc argument is ignored here, whereas Unity checks a nonzero CRC against the
        /// downloaded bundle and fails the request on a mismatch.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string uri, uint crc) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAssetBundle() };
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        internal Task task;
        public override bool isDone
        {
            get
            {
                // Status, error and body reach the request only when isDone is read after the task
                // ends, so responseCode stays 0 until then, unlike Unity, where they are set once
                // the request finishes.
                if (!m_Done && task.IsCompleted) request.Finish(this);
                return m_Done;
            }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        long m_Code;
        byte[] m_Body;
        string m_Error;
        bool m_Network;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }

        public void SetRequestHeader(string name, string value) => m_Headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var task = Task.Run(Send);
            lock (Engine.tasks) Engine.tasks.Add(task);
            return new UnityWebRequestAsyncOperation { request = this, task = task };
        }

        async Task Send()
        {
            try
            {
                if (url.StartsWith("file://") || Path.IsPathRooted(url))
                {
                    var path = url.StartsWith("file://") ? url.Substring(7) : url;
                    if (!File.Exists(path)) { m_Network = true; m_Error = "Cannot connect to destination host"; return; }
                    m_Body = File.ReadAllBytes(path);
                    m_Code = 200;
                    return;
                }
                using var message = new HttpRequestMessage(new HttpMethod(method), url);
                foreach (var h in m_Headers) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                if (uploadHandler?.data != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data);
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                using var response = await s_Client.SendAsync(message);
                m_Code = (long)response.StatusCode;
                m_Body = await response.Content.ReadAsByteArrayAsync();
                if (m_Code >= 400) m_Error = $"HTTP/1.1 {m_Code} {response.ReasonPhrase}";
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is IOException || e is UnauthorizedAccessException)
            {
                m_Network = true;
                m_Error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
        }

        internal void Finish(UnityWebRequestAsyncOperation op)
        {
            responseCode = m_Code;
            error = m_Error;
            isNetworkError = m_Network;
            if (downloadHandler != null) downloadHandler.data = m_Body;
            op.m_Done = true;
        }

        public void Dispose() { }
    }
}
