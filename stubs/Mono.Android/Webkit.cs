// Stand-in for Mono.Android: the WebView (pages over HTTP, no JavaScript) and its CookieManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Webkit
{
    public enum ClientError { Unknown = -1, HostLookup = -2, UnsupportedAuthScheme = -3, Authentication = -4, ProxyAuthentication = -5, Connect = -6, Io = -7, Timeout = -8, RedirectLoop = -9, UnsupportedScheme = -10, FailedSslHandshake = -11, BadUrl = -12, File = -13, FileNotFound = -14, TooManyRequests = -15 }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings(Context context)
        {
            UserAgentString = GetDefaultUserAgent(context);
        }

        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public string UserAgentString { get; set; }
        public void SetAppCacheEnabled(bool flag)
        {
            // Nothing is cached: every load asks the server.
        }

        public void SetSupportZoom(bool support)
        {
            // Nothing is drawn, so nothing zooms.
        }

        public static string GetDefaultUserAgent(Context context)
            => $"Mozilla/5.0 (Linux; Android {Build.VERSION.Release}; {Build.Model} Build/NRD90M; wv) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/55.0.2883.91 Mobile Safari/537.36";
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        internal WebResourceError(ClientError errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }

        public ClientError ErrorCode { get; }
        public string Description { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnLoadResource(WebView view, string url)
        {
        }

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
            => OnReceivedError(view, error.ErrorCode, error.Description, request.Url.ToString());

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
        }
    }

    public class ConsoleMessage : Java.Lang.Object
    {
        readonly string message;

        internal ConsoleMessage(string message)
        {
            this.message = message;
        }

        public string Message() => message;
    }

    /// <summary>Scripts never run here, so it hears no console messages.</summary>
    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;
    }

    /// <summary>Loads pages over HTTP and HTTPS (through http_proxy, https_proxy) with the CookieManager's cookies and the settings' user agent,
    /// and keeps the cookies it is sent. Each redirect goes to WebViewClient.ShouldOverrideUrlLoading first. The client
    /// hears of each page on the main looper. JavaScript is not run: a javascript: URL is printed.</summary>
    public class WebView : ViewGroup
    {
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = false });
        readonly List<string> history = new List<string>();
        WebViewClient client = new WebViewClient();
        WebChromeClient chromeClient;
        CancellationTokenSource loading = new CancellationTokenSource();
        (HttpMethod Method, string Url, byte[] Body) shown;
        bool scrollContainer = true;

        public WebView(Context context) : base(context)
        {
            Settings = new WebSettings(context);
        }

        public WebSettings Settings { get; }
        public string Url { get; private set; }
        public string Title { get; private set; }

        /// <summary>The links on the page on show, as a person sees them.</summary>
        IList<string> links = new List<string>();

        /// <summary>What the page on show says: its body's text, tags stripped, on one short line.</summary>
        string text = string.Empty;

        public void SetWebViewClient(WebViewClient client) => this.client = client ?? new WebViewClient();

        public void SetWebChromeClient(WebChromeClient client) => chromeClient = client;

        public void SetScrollContainer(bool isScrollContainer) => scrollContainer = isScrollContainer;

        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
            {
                Android.Device.Print("webview", url);
                return;
            }
            Load(HttpMethod.Get, url, null, true);
        }

        public void PostUrl(string url, byte[] postData) => Load(HttpMethod.Post, url, postData, true);

        public void Reload()
        {
            if (shown.Url != null) Load(shown.Method, shown.Url, shown.Body, false);
        }

        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            if (!CanGoBack()) return;
            history.RemoveAt(history.Count - 1);
            Load(HttpMethod.Get, history[history.Count - 1], null, false);
        }

        public void ClearHistory() => history.RemoveRange(0, Math.Max(0, history.Count - 1));

        public void ClearCache(bool includeDiskFiles)
        {
            // Nothing is cached: every load asks the server.
        }

        public void StopLoading() => loading.Cancel();

        /// <summary>For the host: the page navigates to url, as a link or a script would (the client may take it).</summary>
        public void NavigateByPage(string url) => OnMain(() =>
        {
            if (!client.ShouldOverrideUrlLoading(this, url)) LoadUrl(url);
        });

        public override string ToString() => $"WebView {Url} \"{Title}\"\n        text {text}" + string.Concat(links.Select(link => "\n        link " + link));

        protected override void Dispose(bool disposing)
        {
            if (disposing) loading.Cancel();
            base.Dispose(disposing);
        }

        static void OnMain(Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper) action();
            else new Handler(Looper.MainLooper).Post(action);
        }

        void Load(HttpMethod method, string url, byte[] body, bool addToHistory) => OnMain(() =>
        {
            loading.Cancel();
            loading = new CancellationTokenSource();
            _ = LoadAsync(method, url, body, addToHistory, loading.Token);
        });

        async Task LoadAsync(HttpMethod method, string url, byte[] body, bool addToHistory, CancellationToken ct)
        {
            client.OnPageStarted(this, url, null);
            for (var redirects = 0; ; redirects++)
            {
                client.OnLoadResource(this, url);
                HttpResponseMessage response;
                try
                {
                    response = await SendAsync(method, url, body, ct);
                }
                catch (Exception e) when (!ct.IsCancellationRequested)
                {
                    client.OnReceivedError(this, new Request(url), new WebResourceError(ErrorOf(e), e.GetBaseException().Message));
                    return;
                }
                catch (Exception)
                {
                    return;
                }
                using (response)
                {
                    var cookies = CookieManager.Instance;
                    if (cookies.AcceptCookie() && response.Headers.TryGetValues("Set-Cookie", out var setCookies))
                    {
                        foreach (var setCookie in setCookies) cookies.SetCookie(url, setCookie);
                    }
                    var location = response.Headers.Location;
                    if ((int)response.StatusCode / 100 == 3 && location != null)
                    {
                        url = new Uri(new Uri(url), location).AbsoluteUri;
                        if (redirects == 20)
                        {
                            client.OnReceivedError(this, new Request(url), new WebResourceError(ClientError.RedirectLoop, "too many redirects"));
                            return;
                        }
                        if (client.ShouldOverrideUrlLoading(this, url) || ct.IsCancellationRequested) return;
                        method = HttpMethod.Get;
                        body = null;
                        continue;
                    }
                    var html = await response.Content.ReadAsStringAsync();
                    if (ct.IsCancellationRequested) return;
                    var title = Regex.Match(html, "<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    Url = url;
                    Title = title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value) : url;
                    links = Regex.Matches(html, "<a\\s[^>]*href=\"([^\"]*)\"", RegexOptions.IgnoreCase)
                        .Select(m => WebUtility.HtmlDecode(m.Groups[1].Value))
                        .Select(href => href.Contains(":") ? href : new Uri(new Uri(url), href).AbsoluteUri).ToList();
                    var words = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, "<(head|script|style)\\b.*?</\\1>", " ",
                        RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]*>", " "));
                    text = Regex.Replace(words, "\\s+", " ").Trim();
                    if (text.Length > 160) text = text.Substring(0, 160) + "…";
                    shown = (method, url, body);
                    if (addToHistory && (history.Count == 0 || history[history.Count - 1] != url)) history.Add(url);
                    client.OnPageFinished(this, url);
                    return;
                }
            }
        }

        async Task<HttpResponseMessage> SendAsync(HttpMethod method, string url, byte[] body, CancellationToken ct)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) throw new UriFormatException(url);
            if (uri.Scheme != "http" && uri.Scheme != "https") throw new NotSupportedException($"net::ERR_UNKNOWN_URL_SCHEME {uri.Scheme}");
            using (var request = new HttpRequestMessage(method, uri))
            {
                if (body != null)
                {
                    request.Content = new ByteArrayContent(body);
                    request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                request.Headers.TryAddWithoutValidation("User-Agent", Settings.UserAgentString);
                var cookie = CookieManager.Instance.AcceptCookie() ? CookieManager.Instance.GetCookie(url) : null;
                if (!string.IsNullOrEmpty(cookie)) request.Headers.TryAddWithoutValidation("Cookie", cookie);
                return await http.SendAsync(request, ct);
            }
        }

        static ClientError ErrorOf(Exception e)
        {
            switch (e.GetBaseException())
            {
                case SocketException s when s.SocketErrorCode == SocketError.HostNotFound:
                    return ClientError.HostLookup;
                case UriFormatException _:
                    return ClientError.BadUrl;
                case SocketException _:
                    return ClientError.Connect;
                case NotSupportedException _:
                    return ClientError.UnsupportedScheme;
                case TimeoutException _:
                case OperationCanceledException _:
                    return ClientError.Timeout;
                default:
                    return ClientError.Io;
            }
        }

        sealed class Request : IWebResourceRequest
        {
            public Request(string url)
            {
                Url = Android.Net.Uri.Parse(url);
            }

            public Android.Net.Uri Url { get; }
        }
    }

    /// <summary>The WebView's cookies, by host and path; kept in the device folder on Flush.</summary>
    public class CookieManager : Java.Lang.Object
    {
        static readonly Lazy<CookieManager> instance = new Lazy<CookieManager>(() => new CookieManager());
        static string FilePath => Path.Combine(Android.Device.Folder("app_webview"), "Cookies");
        CookieContainer cookies = new CookieContainer();
        bool accept = true;

        CookieManager()
        {
            if (!File.Exists(FilePath)) return;
            foreach (var fields in File.ReadAllLines(FilePath).Select(line => line.Split('\t')).Where(f => f.Length == 5))
            {
                var cookie = new Cookie(fields[0], fields[1], fields[3], fields[2]);
                if (long.TryParse(fields[4], out var expires) && expires > 0) cookie.Expires = new DateTime(expires, DateTimeKind.Utc);
                cookies.Add(cookie);
            }
        }

        public static CookieManager Instance => instance.Value;

        public bool AcceptCookie() => accept;

        public void SetAcceptCookie(bool accept) => this.accept = accept;

        /// <summary>value as in a Set-Cookie header, for the host of url.</summary>
        public void SetCookie(string url, string value)
        {
            try
            {
                lock (this) cookies.SetCookies(new Uri(url), value);
            }
            catch (CookieException)
            {
                // Android drops a cookie it cannot parse.
            }
        }

        /// <summary>"name=value; name2=value2" for url, or null.</summary>
        public string GetCookie(string url)
        {
            lock (this)
            {
                var header = cookies.GetCookieHeader(new Uri(url));
                return header.Length == 0 ? null : header;
            }
        }

        public void RemoveAllCookie()
        {
            lock (this) cookies = new CookieContainer();
        }

        public void Flush()
        {
            lock (this)
            {
                File.WriteAllLines(FilePath, cookies.GetAllCookies().Where(c => !c.Expired)
                    .Select(c => string.Join("\t", c.Name, c.Value, c.Domain, c.Path, c.Expires == DateTime.MinValue ? 0 : c.Expires.ToUniversalTime().Ticks)));
            }
        }
    }
}
