using System;
using Domain.BL.Layout;
using Domain.BL.Sound;
using Domain.Config.Message;
using Xamarin.Forms;
using Xf.Controls.Footer;
using Xf.Controls.UserDialogs;
using Xf.Controls.Web;
using Xf.Page.Contents;
using Xf.Page.Movie;
using Xf.Views.Images;

namespace Xf.Page
{
    /// <summary>
    /// WebView表示を行うページの基底.
    /// </summary>
    public abstract class WebViewPageBase : PageBase
    {
        /// <summary>
        /// WebView.
        /// </summary>
        protected XWebView WebView;

        /// <summary>
        /// サポートメニュー.
        /// </summary>
        protected SupportMenu SupportMenu { get; }

        /// <summary>
        /// フッター.
        /// </summary>
        protected Footer Footer { get; }

        protected RelativeLayout mainLayout = new RelativeLayout();
        protected LoadingImageView loadingView = new LoadingImageView();

        public WebViewPageBase()
        {
            WebView = BuildWebView();
            SupportMenu = BuildSupport();
            Footer = BuildFooter();
            
            SetBaseMainLayout();
        }

        /// <summary>
        /// Webビューを作成し返す.
        /// </summary>
        /// <returns>作成したWebビュー.</returns>
        protected abstract XWebView BuildWebView();

        /// <summary>
        /// 戻るボタン押下時処理.
        /// </summary>
        /// <param name="s">送信元オブジェクト.</param>
        /// <param name="supportWasVisible">サポートメニューが表示状態だったか.</param>
        protected abstract void OnTapBack(Object s, Boolean supportWasVisible);

        protected override bool OnBackButtonPressed()
        {
            TapButton(this, OnTapBack);
            return true;
        }

        /// <summary>
        /// サポートメニューを構築する.
        /// </summary>
        /// <returns>構築したサポートメニュー.</returns>
        private SupportMenu BuildSupport()
        {
            var supportMenu = new SupportMenu();
            supportMenu.OnLoadUrl += (s, url) =>
            {
                Footer.SetActiveFooterButton();
                WebView.LoadUrl(url);
            };
            supportMenu.OnPlayMovie += (s, e) =>
            {
                PlayMovie(MovieType.AloneInApp);
            };
            supportMenu.TapCacheClear += (s, e) => CacheClear();
            return supportMenu;
        }

        /// <summary>
        /// フッターを構築する.
        /// </summary>
        /// <returns>構築したフッター.</returns>
        private Footer BuildFooter() => new Footer()
        {
            TapBack = () => TapButton(this, OnTapBack),
            TapReload = () => TapButton(this, OnTapReload),
            TapUrlLink = s => TapButton(s, OnTapUrlLink),
            TapSupport = () => SupportMenu.SwitchVisible(),
            TapCallbackJS = s => TapButton(s, OnTapCallbackJS),
        };

        private void TapButton(object s, Action<object, bool> action)
        {
            var supportWasVisible = SupportMenu.IsVisible;
            if (SupportMenu.IsVisible)
            {
                SupportMenu.SwitchVisible();
            }
            action?.Invoke(s, supportWasVisible);
        }

        /// <summary>
        /// 再読み込みボタン押下時処理
        /// </summary>
        /// <param name="s">送信元オブジェクト</param>
        /// <param name="supportWasVisible">サポートメニューが表示状態か否か</param>
        private void OnTapReload(Object s, Boolean supportWasVisible) => WebView.Reload();

        /// <summary>
        /// Footerボタンtap時の処理.
        /// </summary>
        /// <param name="s">送信元オブジェクト.</param>
        /// <param name="supportWasVisible">サポートメニューが表示状態か否か</param>
        private void OnTapUrlLink(Object s, Boolean supportWasVisible)
            => WebView.LoadUrl(new Uri((s as FooterButton)
                .ButtonInfomation.FooterButtonAction.Url));

        /// <summary>
        /// JavaScriptコールバック.
        /// </summary>
        /// <param name="s">送信元オブジェクト.</param>
        /// <param name="supportWasVisible">サポートメニューが表示状態か否か</param>
        private void OnTapCallbackJS(Object s, Boolean supportWasVisible)
            => WebView.InjectJs((s as FooterButton)
                .ButtonInfomation.FooterButtonAction.CallbackScript);

        /// <summary>
        /// メインレイアウトの基本設定を行う.
        /// </summary>
        private void SetBaseMainLayout()
        {
            var backgroundImage = new Controls.ResourceLoadableImage("bg_common.png");
            backgroundImage.Aspect = Aspect.AspectFill;
            mainLayout.Children.Add(backgroundImage,
                    Constraint.Constant(0),
                    Constraint.Constant(Domain.Resolver.Device.WebViewDownSize),
                    Constraint.RelativeToParent(parent => parent.Width),
                    Constraint.RelativeToParent(parent => parent.Height));

            mainLayout.Children.Add(WebView,
            Constraint.Constant(LayoutResolver.WebViewXConstraint),
            Constraint.Constant(Domain.Resolver.Device.WebViewDownSize),
            Constraint.RelativeToParent(parent => LayoutResolver.WebViewWidth),
            Constraint.RelativeToParent(parent => parent.Height - (Footer.FooterHeight + Domain.Resolver.Device.WebViewDownSize)));
        }

        protected void SetSupportMenu()
        {
            mainLayout.Children.Add(SupportMenu,
            Constraint.Constant(LayoutResolver.WebViewXConstraint),
            Constraint.Constant(Domain.Resolver.Device.WebViewDownSize),
            Constraint.RelativeToParent(parent => LayoutResolver.WebViewWidth),
            Constraint.RelativeToParent(parent => parent.Height - (Footer.FooterHeight + Domain.Resolver.Device.WebViewDownSize)));
            mainLayout.Children.Add(Footer,
            Constraint.Constant(LayoutResolver.WebViewXConstraint),
            Constraint.RelativeToParent(p => p.Height - this.Footer.Height),
            Constraint.RelativeToParent(p => LayoutResolver.WebViewWidth),
            Constraint.RelativeToParent(p => Footer.FooterHeight));
        }


        /// <summary>
        /// 読み込み開始時処理
        /// </summary>
        protected void OnStartLoading()
        {
            Footer.OnStartLoading();
        }

        /// <summary>
        /// 読み込み終了時処理
        /// </summary>
        protected void OnFinishLoading()
        {
            Footer.OnFinishLoading();
        }

        /// <summary>
        /// 再生メソッド
        /// </summary>
        protected void PlayMovie(MovieType type)
        {
            var moviePlayer = new MoviePlayer(type, mainLayout);
            moviePlayer.Play();
        }

        /// <summary>
        /// キャッシュ削除.
        /// </summary>
        protected async void CacheClear()
        {
            var confirmed = await UserDialog.ConfirmAsync<CacheClearMessage>();
            if (!confirmed) return;

            Domain.Resolver.OnCacheCleared(this, new EventArgs());
            await UserDialog.AlertAsync<CacheClearCompleteMessage>();
        }
    }
}
