// Stand-in for the engine's WWW and WWWForm (UnityEngine): a real HTTP request made with
// HttpClient, started at construction and waited for by yielding it. The UNITY_WWW_HOSTS setting
// ("host=baseUrl;host2=baseUrl2") sends requests for the listed hosts to a local base URL instead.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient sClient = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };

        readonly CancellationTokenSource mCancel = new CancellationTokenSource();
        volatile bool mDone;
        byte[] mBytes = Array.Empty<byte>();
        string mError;
        Encoding mEncoding = Encoding.UTF8;

        public WWW(string url) : this(url, null, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null) { }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, object unused)
        {
            this.url = url;
            HttpRequestMessage request;
            try
            {
                request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, MapHost(new Uri(url)));
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
                return;
            }
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    {
                        request.Content ??= new ByteArrayContent(Array.Empty<byte>());
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
            }
            if (request.Content != null && request.Content.Headers.ContentType == null)
            {
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            Task.Run(() => Send(request));
        }

        public string url { get; }

        public bool isDone => mDone;

        public override bool keepWaiting => !mDone;

        // Null until the request has finished, and after it succeeded.
        public string error => mDone ? mError : null;

        public byte[] bytes => ReadyForData() ? mBytes : Array.Empty<byte>();

        public string text => ReadyForData() ? mEncoding.GetString(mBytes) : "";

        public void Dispose() => mCancel.Cancel();

        bool ReadyForData()
        {
            if (mDone) return true;
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
            return false;
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (request)
                using (HttpResponseMessage response = await sClient.SendAsync(request, mCancel.Token).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(mCancel.Token).ConfigureAwait(false);
                    string charset = response.Content.Headers.ContentType?.CharSet;
                    if (!string.IsNullOrEmpty(charset))
                    {
                        try { mEncoding = Encoding.GetEncoding(charset.Trim('"')); } catch (ArgumentException) { }
                    }
                    int status = (int)response.StatusCode;
                    Finish(body, status >= 400 ? status + " " + response.ReasonPhrase : null);
                }
            }
            catch (OperationCanceledException)
            {
                Finish(null, "Request aborted");
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException se)
            {
                Finish(null, se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.TryAgain
                    ? "Cannot resolve destination host" : "Cannot connect to destination host");
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
            }
        }

        void Finish(byte[] body, string error)
        {
            mBytes = body ?? Array.Empty<byte>();
            mError = error;
            mDone = true;
        }

        // The same path and query on the local base URL when the host is listed in UNITY_WWW_HOSTS.
        static Uri MapHost(Uri uri)
        {
            string setting = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS");
            if (string.IsNullOrEmpty(setting)) return uri;
            foreach (string pair in setting.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                if (!string.Equals(pair.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                return new Uri(pair.Substring(eq + 1).Trim().TrimEnd('/') + uri.PathAndQuery);
            }
            return uri;
        }
    }

    // Fields sent as an url-encoded form body.
    public partial class WWWForm
    {
        readonly List<string> mFields = new List<string>();

        public void AddField(string fieldName, string value) => AddField(fieldName, value, Encoding.UTF8);

        public void AddField(string fieldName, string value, Encoding e) =>
            mFields.Add(System.Web.HttpUtility.UrlEncode(fieldName, e) + "=" + System.Web.HttpUtility.UrlEncode(value ?? "", e));

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public Dictionary<string, string> headers =>
            new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

        public byte[] data => Encoding.ASCII.GetBytes(string.Join("&", mFields));
    }
}
