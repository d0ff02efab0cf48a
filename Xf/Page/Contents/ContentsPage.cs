/*
 * Hosts a web view that carries a login cookie, covers it with popup banner layers, and sends
 * every URL load from the main and popup web views through two view models. The constructor builds
 * the view models, alert handlers and popup, then stacks the loading view, support menu and popup
 * layers on mainLayout. On resume, PopupRemainingConfirmation fetches a queue of popup ids and
 * ShowPopupBanner shows them one at a time. Closing a popup calls ShowPopupBanner again, so the
 * queue drains until it is empty. IsInitialize is shared state: it selects the start-up banner
 * with its image backdrop, and it lets the top page load only once.
 */
using Xamarin.Forms;
using Xf.Controls;

using Xf.Controls.Web;
using Xf.Controls.Popup;
using Xf.Controls.UserDialogs;

using Domain;
using Domain.Config;
using Domain.Config.Message;
using Domain.BL.Sound;
using Domain.BL.Footer;
using Domain.BL.Image;
using Domain.BL.Layout;

using Core.Net;
using Core.EnumClass;
using Core.Extensions;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xf.Page.Contents
{
    /// <summary>
    /// ゲームとポケットサポートのサイトを表示するページ
    /// </summary>
    public class ContentsPage : WebViewPageBase
    {
        /// <summary>
        /// pageViewModel handles script injection, footer rebuilds, movies, cache clearing and the
        /// support menu; chargeViewModel only redirects loads into the main WebView.
        /// </summary>
        private readonly ContentsPageViewModel pageViewModel;
        private readonly ChargeViewModel chargeViewModel;

        /// <summary>
        /// Popup's own web view uses the same URL override and loading hooks as the main view.
        /// </summary>
        private readonly PopupView Popup;
        private readonly RelativeLayout PopupBackground;
        

        /// <summary>
        /// Backdrop image shown only behind start-up banners, never behind resume banners.
        /// </summary>
        protected FillImage PopupBackgroundImage;

        /// <summary>
        /// When true, the next resume skips the popup fetch and loads the top page directly; it is
        /// cleared there, so this happens at most once.
        /// </summary>
        bool IsNomemberTop { get; set; }
        /// <summary>
        /// Stays true until the top page has been loaded once through the popup or non-member path;
        /// while true, banners use the start-up style.
        /// </summary>
        bool IsInitialize { get; set; }

        public ContentsPage(bool isNomemberTop = false)
        {
            // Half-transparent black that dims the page behind a popup.
            PopupBackground = new RelativeLayout() { BackgroundColor = Color.FromRgba(0, 0, 0, 0.5) };
            PopupBackgroundImage = new FillImage("bg_popup_banner.png") { Aspect = Aspect.AspectFill };
            IsNomemberTop = isNomemberTop;
            IsInitialize = true;
            // Both view models must be built here because their fields are readonly.
            pageViewModel = BuildPageViewModel();
            chargeViewModel = BuildChargeViewModel();

            //alertMessage
            BuildAlertMessage();

            //popup
            Popup = BuildPopup();

            Content = mainLayout;

            // Flushes the web view cookie store each time the app goes to sleep.
            Resolver.Sleep += (s,e) => { Resolver.WebViewCookieService.Flush(); };
            // Closing a popup re-enters ShowPopupBanner, which shows the next queued id or ends
            // the sequence.
            Popup.TapClose = ShowPopupBanner;

            //loading の再描画
            mainLayout.Children.Add(
                loadingView,
                Constraint.Constant(LayoutResolver.WebViewXConstraint),
                Constraint.Constant(Resolver.Device.WebViewDownSize),
                Constraint.RelativeToParent((parent) => { return LayoutResolver.WebViewWidth; /* ポケサポWebViewと同じ横幅とするので*/ }),
                Constraint.RelativeToParent((parent) => { return parent.Height - (Footer.FooterHeight + Resolver.Device.WebViewDownSize); })
            );

            // The popup layers are added last so that they sit above the loading view and the
            // support menu.
            SetSupportMenu();
            SetPopUpLayout();
        } //Constructor

        /// <summary>
        /// 表示時の処理
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Starts on every appearance, but the view is removed from mainLayout after the first
            // finished page, and this class never adds it back.
            loadingView.StartLoading();
        } //OnAppearing

        /// <summary>
        /// 再開時の処理 (ポップアップ表示、その後トップページの読み込み)
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            // The popup check is asynchronous, so it is handed to ActionExecutor instead of being
            // awaited here.
            ActionExecutor.ExecuteTask(PopupRemainingConfirmation);
        } //OnResume
        #region WebViewSetting
        #region Initialize
        protected override XWebView BuildWebView()
        {
            
            // Cookie scoped to the TorritiaUrl domain that carries the stored login id; SetCookies
            // at 356 applies the list to the view.
            var jokaigeCookie = new DomainCookies(Resolver.AppConfig.TorritiaUrl);
            jokaigeCookie.Add(new System.Net.Cookie(AppSettings.TorritiaLoginKey, GameRegistry.Setting.TorritiaLoginId));

            var Cookies = new List<DomainCookies>();
            Cookies.Add(jokaigeCookie);


            // Use in contentsWebView
            var tempContentsWebView = new XWebView
            {
                DomainCookieList = Cookies,

                //User Agent参照
                UserAgent = GameRegistry.Player.GetUserAgent(),
                OnPageStartedAction = () => OnStartLoading(),
                OnPageFinishedAction = () =>
                {
                    OnFinishLoading();
                    // After the first page finishes, the full-screen loading view goes away; later
                    // loads rely on OnStartLoading and OnFinishLoading only.
                    mainLayout.Children.Remove(loadingView);
                },
            };
            tempContentsWebView.SetCookies();
            tempContentsWebView.ShouldOverrideUrlLoadingAction = ShouldOverrideUrlLoadingAction;
            return tempContentsWebView;
        } //BuildWebView
        ContentsPageViewModel BuildPageViewModel()
        {
            ContentsPageViewModel tempViewModel = new ContentsPageViewModel();

            //JS実行内部イベント
            tempViewModel.OnInjectJs += (s, script) =>
            {
                // Scripts always run in the main WebView, even when the request came from the
                // popup.
                WebView.InjectJs(script);
            };

            //リフレッシュ内部イベント
            tempViewModel.OnRebuildFooter += (s, response) =>
            {
                RebuildFooter(response);
            };

            //ムービー再生イベント
            tempViewModel.OnPlayMovie += (s, response) => PlayMovie(response.Type);

            //キャッシュクリア
            tempViewModel.OnClearCache += (s, e) => CacheClear();

            //サポートメニュー
            tempViewModel.OnSupportMenu += (sender, e) => SupportMenu.SwitchVisible();

            return tempViewModel;
        } //BuildViewModel

        ChargeViewModel BuildChargeViewModel()
        {
            var tempViewModel = new ChargeViewModel();

            tempViewModel.OnLoadUrl += (s, url) =>
            {
                // A URL claimed by the charge view model is loaded into the main WebView,
                // whichever web view raised it.
                this.WebView.LoadUrl(url);
            };

            return tempViewModel;
        }

        /// <summary>
        /// Returns true as soon as either view model claims the URL. The charge view model is asked
        /// first, so a URL it claims never reaches pageViewModel.
        /// </summary>
        bool ShouldOverrideUrlLoadingAction(string url)
        {
            if (chargeViewModel.ShouldOverrideUrlLoading(url))
            {
                return true;
            }

            if (pageViewModel.ShouldOverrideUrlLoading(url))
            {
                return true;
            }

            return false;
        } //ShouldOverrideUrlLoadingAction
        #endregion

        #region Popup
        /// <summary>
        /// Popup page loads drive the same loading indicators as the main view.
        /// </summary>
        PopupView BuildPopup()
        {
            return new PopupView
            {
                webView =
                {
                    OnPageStartedAction = () =>
                    {
                        OnStartLoading();
                    },
                    OnPageFinishedAction = () =>
                    {
                        OnFinishLoading();
                    },
                    ShouldOverrideUrlLoadingAction = ShouldOverrideUrlLoadingAction
                }
            };
        }

        void SetPopUpLayout()
        {
            // Order matters. The dimming layer covers the whole page, the image stops FooterHeight
            // above the bottom so the footer stays visible, and the popup goes on top at full
            // size.
            mainLayout.Children.Add(PopupBackground,
                widthConstraint: Constraint.RelativeToParent((p) => p.Width),
                heightConstraint: Constraint.RelativeToParent((p) => p.Height));

            // Both backdrops stay hidden until ShowPopupBanner needs them.
            PopupBackground.IsVisible = false;

            mainLayout.Children.Add(PopupBackgroundImage,
                widthConstraint: Constraint.RelativeToParent((p) => p.Width),
                heightConstraint: Constraint.RelativeToParent((p) => p.Height - Footer.FooterHeight));

            PopupBackgroundImage.IsVisible = false;

            mainLayout.Children.Add(Popup,
                Constraint.Constant(0), Constraint.Constant(0), // position X, Y
                Constraint.RelativeToParent((parent) => { return parent.Width; }),
                Constraint.RelativeToParent((parent) => { return parent.Height; }));

        } //SetPopUpLayout

        void ShowPopupBanner()
        {
            // An empty queue ends the sequence. The top URL loads only on the first pass, and
            // clearing IsInitialize makes every later sequence use resume banners.
            if (GameRegistry.PopupList.PopupIdList.Count <= 0)
            {
                if (IsInitialize)
                {
                    IsInitialize = false;
                    WebView.LoadUrl(GameRegistry.Setting.GetTopUrlWithAppliId());
                }
                PopupBackground.IsVisible = false;
                PopupBackgroundImage.IsVisible = false;
                return;
            }

            PopupBackground.IsVisible = true;

            // Start-up banners get the image backdrop as well; resume banners only get the dimming
            // layer.
            if (IsInitialize)
            {
                PopupBackgroundImage.IsVisible = true;
                // Dequeue removes each id as it is shown. Example: with two ids at start-up, the
                // first close shows the second; the second close finds the queue empty, loads the
                // top page and hides both backdrops.
                Popup.ShowStartUpPopupBanner(GameRegistry.PopupList.PopupIdList.Dequeue());
                return;
            }
            PopupBackgroundImage.IsVisible = false;
            Popup.ShowResumePopupBanner(GameRegistry.PopupList.PopupIdList.Dequeue());
        }

        /// <summary>
        /// リジューム時のポップアップ表示処理
        /// </summary>
        /// <returns>The remaining confirmation.</returns>
        private async Task PopupRemainingConfirmation()
        {
            // Skips the fetch while a banner is on screen, so the current queue is not replaced
            // mid-sequence.
            if (Popup.IsDisplay) { return; }

            // The non-member top path clears both flags and loads the top page without asking for
            // popups.
            if (IsNomemberTop)
            {
                IsNomemberTop = false;
                IsInitialize = false;
                WebView.LoadUrl(GameRegistry.Setting.GetTopUrlWithAppliId());
                return;
            }

            using (var ts = new System.Threading.CancellationTokenSource())
            {
                // Replaces GameRegistry.PopupList entirely with the fetched list, whose queue
                // ShowPopupBanner then consumes.
                GameRegistry.PopupList = await (new Domain.BL.Notice.NoticeRepository()).FindPopupListAsync(ts.Token);
            }

            ShowPopupBanner();
        } //PopupRemainingConfirmation
        #endregion

        #region AlertMessage
        void BuildAlertMessage()
        {
            Resolver.ImageSaveFinish += (s, e) =>
            {
                // The alert is marshalled to the main thread before the dialog is shown.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (e.Success)
                    {
                        await UserDialog.AlertAsync<ImageSaveMessage>();
                    }
                    else
                    {
                        await UserDialog.AlertAsync<ImageSaveErrorMessage>();
                    }
                });
            };

            // Notification messages raised elsewhere are shown through the same dialog service.
            Resolver.NotificationField.AlertNotification = async(message) =>
            {
                await UserDialog.AlertAsync(message);
            };
        }
        #endregion

        /// <summary>
        /// リフレッシュ時にフッターのメニューボタンを再び書き換える
        /// </summary>
        void RebuildFooter(FooterButtonResponse response)
        {
            //フッターボタン再構築
            Footer.SetFooterButton
            (
                footerSettings: response.FooterInfo
            );

            //フッターボタンのイベント設定
            Footer.SetEventAction();
        } //RebuildFooter
        #endregion
        #region Event Handling
        protected override void OnTapBack(object s, bool supportWasVisible)
        {
            // If the support menu was visible when back was tapped, this method does nothing more;
            // otherwise it steps back in the web view history.
            if (supportWasVisible) { return; }

            WebView.TryGoBack();
        }
        #endregion
    } //class ContentsPage

} //namespace Xf.Page.Contents
