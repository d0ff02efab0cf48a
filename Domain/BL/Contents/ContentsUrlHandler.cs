/*
 * Decides whether a URL opened by the contents view should be taken over by native code.
 * ShouldHandle tries the JS API pattern first and then app control, raising the matching event for
 * subscribers. If neither claims the URL, it passes the URL to ad measurement and returns false so
 * the view keeps loading it.
 */
#pragma warning disable 67

namespace Domain.BL.Contents
{
    using Domain.BL.Ad;
    using Domain.BL.Url;
    using System;
    using Core.Extensions;

    public class ContentsUrlHandler : IUrlHandler
    {
        public event EventHandler<HandleUrlEventArgs> OnJsApiRequested;
        public event EventHandler<HandleUrlEventArgs> OnJsAppControlRequested;

        /// <summary>
        /// コンテンツビューが開いたURLを処理すべきか
        /// </summary>
        /// <param name="url">コンテンツビューが現在開いているURL</param>
        /// <returns>処理が必要ならtrue 不要ならfalse</returns>
        public bool ShouldHandle(Uri url)
        {
            // コンテンツのURLにnativeappクエリ、もしくはappcall:// schemeのURL
            if (RaiseOnJsApiRequestedIfNeeded(url))
            {
                // VIDが出力されていますが、UIWebViewNavigationTypeOtherの場合
                // 今の仕組みはこの条件にマッチしてしまい、そのまま抜けていく
                return true;
            }
            if (RaiseOnAppControl(url))
            {
                return true;
            }

            AdMeasurement.MeasureIfNeededFromUrl(url);

            return false;
        }

        private bool RaiseOnJsApiRequestedIfNeeded(Uri url)
        {
            // 特定のscheme + hostがはいってきた場合はJsApiを呼ぶ
            // また、上記パターンでない場合でも、queryにnativeappが入っている場合はJsApiを呼ぶ
            var query = url.ParseQuery();
            if ((!url.StartsWith("appcall://")) && (!query.ContainsKey("nativeapp")))
            {
                return false;
            }
            OnJsApiRequested(this, new HandleUrlEventArgs(url));
            // The event fires for both forms, but only a URL without nativeapp reports handled. A
            // nativeapp URL returns false, so ShouldHandle goes on to the app-control check and ad
            // measurement.
            return !query.ContainsKey("nativeapp");
        }

        private bool RaiseOnAppControl(Uri url)
        {
            if (!url.StartsWith("link:app_control"))
            {
                return false;
            }
            OnJsAppControlRequested(this, new HandleUrlEventArgs (url));
            return true;
        }
    }
}
