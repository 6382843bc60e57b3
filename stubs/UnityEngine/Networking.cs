// Stand-in for UnityEngine.Networking (UnityWebRequest, its handlers and async operation): real HTTP through HttpClient, run off the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbDELETE = "DELETE";

        // Stand-in setting, not Unity's: requests to a host named here go to the given base address instead
        // (e.g. "bundles.example" -> "http://127.0.0.1:5000"), so a run never calls the hosts that the code names.
        public static readonly Dictionary<string, string> hostRedirects = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Stand-in count, not Unity's: the requests sent and not yet answered (each answers on another thread).
        public static int inFlight => s_InFlight;
        static int s_InFlight;

        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        UnityWebRequestAsyncOperation operation;
        volatile bool done;
        long contentLength = -1;
        long received;
        bool sent, aborted;
        internal Func<byte[]> cachedContent;     // set by UnityWebRequestAssetBundle when the bundle is already in the cache
        internal Action<byte[]> storeContent;    // set by UnityWebRequestAssetBundle to keep a fresh download in the cache

        public UnityWebRequest() { method = kHttpVerbGET; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool chunkedTransfer { get; set; }
        public int timeout { get; set; }

        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isDone => done;
        public bool isNetworkError => result == Result.ConnectionError || result == Result.DataProcessingError;
        public bool isHttpError => result == Result.ProtocolError;
        public float downloadProgress => done ? 1f : (contentLength > 0 ? (float)Interlocked.Read(ref received) / contentLength : (sent ? 0f : -1f));

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);

        public static string EscapeURL(string s) => s == null ? null : WebUtility.UrlEncode(s);

        /// <summary>
        /// An empty header name is stored here without any check, unlike Unity, which throws an
        /// ArgumentException for a null or empty name.
        /// </summary>
        public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again");
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            sent = true;
            Interlocked.Increment(ref s_InFlight);
            Task.Run(Send);
            return operation;
        }

        public void Abort()
        {
            if (done) return;
            aborted = true;
            cancel.Cancel();
        }

        public void Dispose()
        {
            Abort();
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }

        internal static Uri Redirect(string url)
        {
            var uri = new Uri(url);
            if (hostRedirects.TryGetValue(uri.Host, out string target))
                uri = new Uri(new Uri(target.TrimEnd('/') + "/"), uri.PathAndQuery.TrimStart('/'));
            return uri;
        }

        async Task Send()
        {
            try
            {
                byte[] cached = cachedContent?.Invoke();
                if (cached != null)
                {
                    Interlocked.Exchange(ref received, cached.Length);
                    downloadHandler?.ReceiveData(cached);
                    responseCode = 200;
                    result = Result.Success;
                    return;
                }

                using var message = new HttpRequestMessage(new HttpMethod(method), Redirect(url));
                byte[] body = uploadHandler?.data;
                if (body != null)
                {
                    message.Content = new ByteArrayContent(body);
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType ?? "application/octet-stream");
                }
                foreach (var header in requestHeaders)
                {
                    if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        message.Content ??= new ByteArrayContent(new byte[0]);
                        message.Content.Headers.Remove(header.Key);
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                    else message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }

                using var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(cancel.Token);
                if (timeout > 0) timeoutSource.CancelAfter(TimeSpan.FromSeconds(timeout));
                try
                {
                    using var response = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, timeoutSource.Token);
                    responseCode = (long)response.StatusCode;
                    contentLength = response.Content.Headers.ContentLength ?? -1;

                    var bytes = new MemoryStream();
                    using (var stream = await response.Content.ReadAsStreamAsync(timeoutSource.Token))
                    {
                        var buffer = new byte[81920];
                        int n;
                        while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, timeoutSource.Token)) > 0)
                        {
                            bytes.Write(buffer, 0, n);
                            Interlocked.Add(ref received, n);
                        }
                    }

                    if (responseCode >= 400)
                    {
                        error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                        result = Result.ProtocolError;
                        downloadHandler?.ReceiveData(bytes.ToArray());
                        return;
                    }
                    byte[] content = bytes.ToArray();
                    downloadHandler?.ReceiveData(content);
                    if (downloadHandler is DownloadHandlerAssetBundle) storeContent?.Invoke(content);
                    result = Result.Success;
                }
                catch (OperationCanceledException)
                {
                    error = aborted ? "Request aborted" : "Request timeout";
                    result = Result.ConnectionError;
                }
                catch (HttpRequestException e)
                {
                    error = e.InnerException is System.Net.Sockets.SocketException ? "Cannot connect to destination host" : e.Message;
                    result = Result.ConnectionError;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                result = Result.ConnectionError;
            }
            finally
            {
                done = true;
                operation.isDone = true;
                Interlocked.Decrement(ref s_InFlight);
            }
        }
    }

    public class DownloadHandler : IDisposable
    {
        byte[] bytes;

        public byte[] data => bytes;
        /// <summary>
        /// The bytes are always decoded as UTF-8 here, unlike Unity, which uses the charset named
        /// in the response's Content-Type header and falls back to UTF-8 only when none is given.
        /// </summary>
        public string text => bytes == null ? null : Encoding.UTF8.GetString(bytes);

        internal virtual void ReceiveData(byte[] received) { bytes = received; }

        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D made;

        // The texture is a blank placeholder of the downloaded image's size, made on first use on the frame loop's thread.
        public Texture2D texture
        {
            get
            {
                if (made == null && data != null)
                {
                    made = new Texture2D(2, 2);
                    made.LoadImage(data);
                }
                return made;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle made;

        public AssetBundle assetBundle
        {
            get
            {
                if (made == null && data != null) made = AssetBundle.LoadFromMemory(data);
                return made;
            }
        }

        public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
    }

    public static class UnityWebRequestAssetBundle
    {
        /// <summary>
        /// The crc argument is ignored here, so no bundle is ever rejected, unlike Unity, which
        /// checks a nonzero CRC against the downloaded bundle and fails the request on a mismatch.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string uri, uint crc) =>
            new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(), null);

        // With a cached version, the bundle comes from the cache folder and no request is made; a fresh download is stored there.
        public static UnityWebRequest GetAssetBundle(string uri, CachedAssetBundle cachedAssetBundle, uint crc)
        {
            var request = GetAssetBundle(uri, crc);
            request.cachedContent = () => Caching.ReadCached(cachedAssetBundle);
            request.storeContent = bytes => Caching.Store(cachedAssetBundle, bytes);
            return request;
        }
    }
}

namespace UnityEngine
{
}
