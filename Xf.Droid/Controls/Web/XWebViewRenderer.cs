/*
 * Renders XWebView with an Android WebView and connects the shared element to it. On first
 * attachment it builds a configured WebView. It then installs XWebViewClient, which relays page
 * events and errors back to the element, and ChromeClient, which logs JavaScript console output.
 * Finally it fills the element's action delegates so shared code can load, post, reload, go back,
 * inject script and clear the cache. Disposal stops loading, clears the cache and detaches both
 * clients.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xf.Controls.Web;
using Android.Webkit;
using Android.Runtime;
using Core.Extensions;
using Android.OS;
using Android.Views;
using Domain.BL.Error;
using Service.Droid.Error;

[assembly: ExportRenderer(typeof(XWebView), typeof(Xf.Droid.Controls.Web.XWebViewRenderer))]

namespace Xf.Droid.Controls.Web
{
    public class XWebViewRenderer : ViewRenderer<Xf.Controls.Web.XWebView, Android.Webkit.WebView>
    {
        /// <summary>
        /// OnElementChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnElementChanged(ElementChangedEventArgs<XWebView> e)
        {
            base.OnElementChanged(e);
            // Runs on every element change, including a detachment, before the early return below.
            Service.Droid.App.Instance.ShowStatusBar?.Invoke();

            // Any change that carries an old element returns here, so only a change from no
            // element builds the WebView and binds the actions.
            if (e.OldElement != null)
            {
                return;
            }

            var webView = this.BuildWebView();
            webView.SetWebViewClient(new XWebViewClient(this.Element));
            webView.SetWebChromeClient(new ChromeClient());
            this.SetNativeControl(webView);
            this.BindAction();
        }

        private Android.Webkit.WebView BuildWebView()
        {
            var webView = new Android.Webkit.WebView(Context);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.SetAppCacheEnabled(true);
            // Wide viewport and overview mode are set only on API level 19 (KitKat) and later.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                webView.Settings.UseWideViewPort = true;
                webView.Settings.LoadWithOverviewMode = true;
            }
            webView.SetScrollContainer(false);
            webView.Settings.SetSupportZoom(true);
            // A blank or missing user agent on the element keeps the WebView's default string.
            if (!this.Element.UserAgent.IsNullOrWhiteSpace())
            {
                webView.Settings.UserAgentString = this.Element.UserAgent;
            }
            return webView;
        }

        private void BindAction()
        {
            // These delegates read Control when they are invoked. BindAction runs after
            // SetNativeControl, so Control is already set.
            this.Element.LoadUrlAction = (Uri url) => {
                Control.LoadUrl(url.AbsoluteUri);
            };
            this.Element.PostUrlAction = (string url, string postData) => {
                // The post body is the UTF-8 encoding of postData; for example "a=1" becomes three
                // bytes.
                Control.PostUrl(url, postData.GetBytesFromUTF8());
            };
            this.Element.ReloadAction = () => {
                Control.Reload();
            };
            // Returns false without navigating when the history has no back entry, and true after
            // going back.
            this.Element.TryGoBackAction = () => {
                if (this.Control.CanGoBack() == false)
                {
                    return false;
                }
                this.Control.GoBack();
                return true;
            };
            this.Element.InjectJsAction = (string script) => {
                // The script runs in the current page by loading a javascript: URL.
                Control.LoadUrl(string.Format("javascript: {0}", script));
            };
            // Returns false if clearing the cache or the history throws, and true otherwise.
            this.Element.TryClearWebViewCache = () =>
            {
                try
                {
                    Control.ClearCache(true);
                    Control.ClearHistory();
                    return true;
                }
                catch
                {
                    return false;
                }  
            };
        }

        /// <summary>
        /// Native cleanup runs only on an explicit dispose, before the base renderer releases the
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Control?.StopLoading();
                this.CleanUp();
            }
            base.Dispose(disposing);
        }

        public void CleanUp()
        {
            if (this.Control == null)
            {
                return;
            }
            this.Control.ClearCache(true);
            this.Control.SetWebViewClient(null);
            this.Control.SetWebChromeClient(null);
        }
    }

    /// <summary>
    /// Relays WebView page events to XWebView. isFinish is set to true by each URL override and
    /// each resource load and set to false after a handled error. OnPageFinished passes it on, so
    /// the element can tell whether an error occurred since the last navigation or resource load.
    /// </summary>
    internal class XWebViewClient : WebViewClient
    {
        readonly XWebView xWebView;
        bool isFinish = true;
        WebViewExceptionFactory webViewExceptionFactory = new WebViewExceptionFactory();

        internal XWebViewClient(XWebView xWebView)
        {
            this.xWebView = xWebView;
        }

        public override void OnPageStarted(Android.Webkit.WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            xWebView.OnPageStarted();
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            xWebView.OnPageFinished(isFinish);
        }
        
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            this.isFinish = true;
            // The element's delegate decides the return value; per WebViewClient, true stops the
            // WebView from loading the URL itself.
            return xWebView.ShouldOverrideUrlLoadingAction(url);
        }

        public override void OnLoadResource(Android.Webkit.WebView view, string url)
        {
            this.isFinish = true;
            base.OnLoadResource(view, url);
        }

        /// <summary>
        /// The request-based error callback is routed into the legacy overload, with the error code
        /// as a ClientError and the request URL as a string.
        /// </summary>
        public override void OnReceivedError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceError error)
        {
            OnReceivedError(view, error.ErrorCode, error.Description, request.Url.ToString());
        }

        public override void OnReceivedError(Android.Webkit.WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
        {
            try
            {
                Exception ex = webViewExceptionFactory.CreateForClientError(errorCode);
                // The mapped exception decides, through the element, whether an alert is shown and
                // whether the element's error page is loaded.
                var loadtype = xWebView.ShowErrorAlertIfNeeded<WebViewException>(ex);
                if (loadtype == LoadType.LoadErrorPage)
                {
                    xWebView.LoadErrorPage();
                }

                this.isFinish = false;
                ErrorHandler.Handle(ex);
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
                return;
            }
        }
    }

    internal class ChromeClient : WebChromeClient
    {
        public override bool OnConsoleMessage(ConsoleMessage consoleMessage)
        {
            // Writes each JavaScript console message to the Android log with the tag "js console",
            // then keeps the default handling.
            Android.Util.Log.Info("js console", consoleMessage.Message());
            return base.OnConsoleMessage(consoleMessage);
        }
    }
}
