/*
 * Gives shared code a web view whose actual work (loading, posting, reloading, going back, script
 * injection and cache clearing) is done by delegates that must be assigned from outside.
 * Page-start, page-finish and error notifications flow back in through its public methods, and
 * cookies go through Resolver's web view cookie service. On construction the view subscribes to
 * two Resolver events: an explicit cache-clear request always clears, while going to sleep clears
 * only when no clear has been recorded within the last 30 days. ShowErrorAlertIfNeeded sorts load
 * exceptions into ignore, show an error page, or alert and reload.
 */
namespace Xf.Controls.Web
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Core.Extensions;
    using Core.Net;
    using Domain;
    using Domain.BL.Error;
    using Domain.Config.Message;
    using Xamarin.Forms;
    using Xf.Controls.UserDialogs;

    /// <summary>
    /// WebView
    /// </summary>
    public class XWebView : View
    {
        /// <summary>
        /// セットするドメインのクッキーリスト
        /// </summary>
        public List<DomainCookies> DomainCookieList { get; set; } = new List<DomainCookies>();

        /// <summary>
        /// ユーザーエージェント
        /// </summary>
        public string UserAgent { get; set; } = string.Empty;

        /// <summary>
        /// ビューポートの有効無効
        /// </summary>
        public bool IsViewPortEnabled { get; set; } = true;

        /// <summary>
        /// JavaScriptインジェクトのロック用オブジェクト
        /// </summary>
        private readonly Object injectLock = new Object();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XWebView()
        {
            // Subscriptions are made per instance, so every live web view reacts to these
            // application-wide events.
            Resolver.CacheCleared += this.ClearCache;
            Resolver.Sleep += ( s, e ) => {
                Resolver.Logging.Debug( "Cache", "CheckDelete " + GameRegistry.UserOption.DeleteCacheDateTime.ToString( "yyyyMMdd-HH:mm:ss", new CultureInfo( "en-US" ) ) );
                /* 30日前から現在までの範囲に削除日時がある場合、キャッシュ削除を行わない */
                if( GameRegistry.UserOption.DeleteCacheDateTime.Between( DateTime.Now.AddDays( -30 ), DateTime.Now ) )
                {
                    return;
                }

                this.ClearCache( s, e );
            };
        }

        /// <summary>
        /// URLで読み込みアクション
        /// </summary>
        public Action<System.Uri> LoadUrlAction { get; set; }

        /// <summary>
        /// URLでのpostアクション
        /// </summary>
        public Action<string, string> PostUrlAction { get; set; }

        /// <summary>
        /// WebViewのリロードアクション
        /// </summary>
        public Action ReloadAction { get; set; }

        /// <summary>
        /// WebViewのGoBackアクション
        /// </summary>
        public Func<bool> TryGoBackAction { get; set; }

        /// <summary>
        /// JavaScript Injection
        /// </summary>
        public Action<string> InjectJsAction { get; set; }

        /// <summary>
        /// キャッシュ削除アクション
        /// </summary>
        public Func<bool> TryClearWebViewCache { get; set; }

        /// <summary>
        /// ページ内のURLリンク押下時アクション
        /// </summary>
        public Func<string, bool> ShouldOverrideUrlLoadingAction { get; set; }

        /// <summary>
        /// ページの読み込みが開始された時点で発火するイベントハンドラ
        /// </summary>
        public Action OnPageStartedAction { private get; set; }

        /// <summary>
        /// ページの読み込みが完了した時点で発火するイベントハンドラ
        /// </summary>
        public Action OnPageFinishedAction { private get; set; }

        /// <summary>
        /// エラー時に発火するイベントハンドラ
        /// </summary>
        public Action OnErrorAction {
            get {
                // Each read of the property returns a new lambda. It hides the view first;
                // OnPageFinished later sets IsVisible from its argument, which is how the view can
                // reappear after the reload.
                return async () => {
                    // WebView からアラートを呼び出しても iOS トップルーティングされないため、強引に Visibility を非表示に操作
                    this.IsVisible = false;
                    await UserDialog.AlertAsync<WebviewReloadMessage>();
                    this.Reload();
                };
            }
        }

        /// <summary>
        /// クッキーをセットする
        /// </summary>
        public void SetCookies()
        {
            Resolver.WebViewCookieService.AcceptCookie = true;
            Resolver.WebViewCookieService.SetCookie( this.DomainCookieList );
        }

        /// <summary>
        /// urlで指定したURLを読み込む
        /// </summary>
        /// <param name="url">読み込ませたいURL</param>
        public void LoadUrl( System.Uri url )
        {
            // Calls the delegate without a null check, so LoadUrlAction must be assigned before
            // use. The same holds for PostUrl, Reload and TryGoBack, unlike the page
            // notifications, which use ?.Invoke.
            this.LoadUrlAction.Invoke( url );
        }

        /// <summary>
        /// urlで指定したURLをpostで投げる
        /// </summary>
        /// <param name="url">読み込ませたいURL</param>
        /// <param name="postData">投げたいデータ</param>
        public void PostUrl( string url, string postData )
        {
            this.PostUrlAction.Invoke( url, postData );
        }

        /// <summary>
        /// ページをリロードする
        /// </summary>
        public void Reload()
        {
            this.ReloadAction.Invoke();
        }

        /// <summary>
        /// ページを戻る
        /// </summary>
        /// <returns>ページを戻れた(true)か戻れない(false)かを返す</returns>
        public bool TryGoBack()
        {
            return this.TryGoBackAction.Invoke();
        }

        /// <summary>
        /// JavaScriptを描画されたページにインジェクトする
        /// </summary>
        /// <param name="script">インジェクトしたいJS</param>
        public void InjectJs( string script )
        {
            // Androidの場合スレッドセーフでないので、
            // 明示的にロックを行う。
            lock( this.injectLock )
            {
                // The lock only serializes calls made through this instance. Formatting with {0}
                // passes the script through unchanged, turning null into an empty string.
                this.InjectJsAction.Invoke( string.Format( "{0}", script ) );
            }
        }

        /// <summary>
        /// 全てのクッキーをRemoveするメソッド
        /// </summary>
        public void RemoveSessionCookies()
        {
            Resolver.WebViewCookieService.RemoveAllCookie();
        }

        /// <summary>
        /// ページの読み込みが開始された時点で発火するイベントハンドラ
        /// </summary>
        public void OnPageStarted()
        {
            this.OnPageStartedAction?.Invoke();
        }

        /// <summary>
        /// ページの読み込みが完了した時点で発火するイベントハンドラ
        /// </summary>
        /// <param name="isFinish">Android用引数 WebView描画が完了したらtrue</param>
        public void OnPageFinished( bool isFinish )
        {
            this.OnPageFinishedAction?.Invoke();
            // Visibility follows isFinish, so a call with false hides the view even after a normal
            // load.
            this.IsVisible = isFinish;
        }

        /// <summary>
        /// キャッシュ削除
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベントArgs</param>
        private void ClearCache( object sender, EventArgs e )
        {
            // An unassigned delegate or a false result leaves the stored timestamp untouched, so
            // the sleep check will try again next time.
            if( this.TryClearWebViewCache != null && this.TryClearWebViewCache.Invoke() )
            {
                GameRegistry.UserOption.DeleteCacheDateTime = DateTime.Now;
                Resolver.Logging.Debug( "Cache", "RemoveCache " + GameRegistry.UserOption.DeleteCacheDateTime.ToString( "yyyyMMdd-HH:mm:ss", new CultureInfo( "en-US" ) ) );
            }
        }

        /// <summary>
        /// WebViewのエラーに応じてリロードのアラートを表示する
        /// </summary>
        /// <typeparam name="T">WebViewのエラーとして扱う例外の型</typeparam>
        /// <param name="e">発生した例外</param>
        /// <returns>エラー後の読み込み方法</returns>
        public LoadType ShowErrorAlertIfNeeded<T>( Exception e ) where T : Exception, IWebViewException
        {
            // A null exception, or one not of type T, gives Ignore.
            var webViewException = e as T;
            if( webViewException == null )
            {
                return LoadType.Ignore;
            }

            // リダイレクトループはローカルのエラーページを表示する
            if( webViewException.IsRedirectLoop )
            {
                return LoadType.LoadErrorPage;
            }

            // OnErrorAction is async, so Invoke returns at its first await. ShowReloadAlert is
            // returned while the alert is still open, and the reload happens only after the user
            // closes it.
            this.OnErrorAction.Invoke();
            return LoadType.ShowReloadAlert;
        }

        /// <summary>
        /// エラーページを読み込む
        /// </summary>
        public void LoadErrorPage()
        {
            // The path caution/error is resolved against ContentsUrl by standard URI rules: it is
            // appended after a base ending in a slash, and otherwise replaces the base's last path
            // segment.
            this.LoadUrlAction.Invoke( new System.Uri( Resolver.AppConfig.ContentsUrl, "caution/error" ) );
        }
    }
}
