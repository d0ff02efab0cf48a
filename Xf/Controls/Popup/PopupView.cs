/*
 * Shows a server-rendered popup inside a full-screen overlay. A web view, sized from a 320 by 455
 * design scaled to the screen, sits centered above the footer, with a close button pinned to its
 * top-right corner. The constructor computes the size first, then builds the web view with a login
 * cookie, then lays out both, because each step reads what the one before produced.
 * ShowPopupBanner posts the popup id to the server page and scales the overlay in. The close
 * button scales it out, saves the time of this showing, clears IsDisplay and calls TapClose.
 */
namespace Xf.Controls.Popup
{
    using System;
    using Core.Extensions;
    using Core.Net;
    using Domain;
    using Domain.BL.Layout;
    using Domain.BL.Notice;
    using Domain.BL.Preference;
    using Domain.Config.Support;
    using Xamarin.Forms;
    using Xf.Controls.Web;

    /// <summary>
    /// ポップアップビュー コントローラ
    /// </summary>
    public class PopupView : RelativeLayout
    {
        /// <summary>
        /// ポップアップビュー ビュー(Web View)
        /// </summary>
        public XWebView webView;

        /// <summary>
        /// ポップアップの高さ
        /// </summary>
        private static readonly int popupHeight = 455;

        /// <summary>
        /// ポップアップの幅
        /// </summary>
        private static readonly int popupWidth = 320;

        /// <summary>
        /// ポップアップビューを閉じる
        /// </summary>
        public Action TapClose;

        /// <summary>
        /// ポップアップ表示ID
        /// </summary>
        public int PopupId { get; set; }

        /// <summary>
        /// ポップアップの表示中フラグ
        /// </summary>
        public bool IsDisplay { get; set; }

        /// <summary>
        /// ポップアップのレイアウトの高さ
        /// </summary>
        public int popupWebviewLayoutHeight { get; set; }

        /// <summary>
        /// ポップアップのレイアウトの幅
        /// </summary>
        public int popupWebviewLayoutWidth { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PopupView()
        {
            // Must run before BuildWebView and BuildPopupLayout, which read
            // popupWebviewLayoutWidth and popupWebviewLayoutHeight; called later, both would still
            // see zero.
            this.SetPopupViewSize();

            // ビューを生成
            this.webView = this.BuildWebView();

            // 生成したビューを設定する
            this.Children.Add( this.BuildPopupLayout(), yConstraint: null, xConstraint: null, widthConstraint: Constraint.RelativeToParent( p => p.Width ), heightConstraint: Constraint.RelativeToParent( p => p.Height ) );
            this.IsVisible = false;
        }

        /// <summary>
        /// ポップアップビューの幅、高さを設定する
        /// </summary>
        private void SetPopupViewSize()
        {
            // Scales the design width to the screen and checks whether the scaled height fits
            // above the footer; if not, the scale is taken from the height instead. Example: a
            // 375-wide screen gives a scale of 1.171875 and a height of 533. With only 480 free
            // above the footer, the scale becomes 480/455, about 1.055, and the 0.8 factor then
            // yields a view of about 270 by 384.
            float scale = Resolver.Device.ScreenWidth / (float)popupWidth;
            int resolvePopupHeight = (int)( popupHeight * scale );
            // フッターを考慮すると、画面に入りきらない場合
            int maxHeight = Resolver.Device.ScreenHeight - LayoutResolver.FooterHeight;
            if( resolvePopupHeight > maxHeight )
            {
                scale = maxHeight / (float)popupHeight;
            }

            // 拡大率を考慮してポップアップ画像のサイズを決定する
            this.popupWebviewLayoutHeight = (int)( popupHeight * scale * 0.8 );
            this.popupWebviewLayoutWidth = (int)( popupWidth * scale * 0.8 );
        }

        /// <summary>
        /// WebViewの生成、初期化を行う
        /// </summary>
        /// <returns>WebView</returns>
        private XWebView BuildWebView()
        {
            var cookie = new DomainCookies( Resolver.AppConfig.TorritiaUrl );
            // Attaches the stored login id under the login key for the Torritia domain; SetCookies
            // below pushes it to the shared cookie service before this view posts anything.
            cookie.Add( new System.Net.Cookie( AppSettings.TorritiaLoginKey, GameRegistry.Setting.TorritiaLoginId ) );
            var cookieList = new System.Collections.Generic.List<DomainCookies>();
            cookieList.Add( cookie );

            var popupWebView = new XWebView {
                HeightRequest = this.popupWebviewLayoutHeight,
                WidthRequest = this.popupWebviewLayoutWidth,
                DomainCookieList = cookieList,
                UserAgent = GameRegistry.Player.GetUserAgent(),
                IsViewPortEnabled = false
            };
            popupWebView.SetCookies();

            return popupWebView;
        }

        /// <summary>
        /// ポップアップレイアウトの生成、初期化を行う
        /// </summary>
        /// <returns>ポップアップ用のレイアウト</returns>
        private RelativeLayout BuildPopupLayout()
        {
            var popupLayout = new RelativeLayout();

            // WebViewをセット
            popupLayout.Children.Add(
                this.webView,
                xConstraint: Constraint.RelativeToParent( parent => parent.Width / 2 - this.popupWebviewLayoutWidth / 2 ),
                yConstraint: Constraint.RelativeToParent( parent => ( parent.Height - LayoutResolver.FooterHeight ) / 2 - this.popupWebviewLayoutHeight / 2 ) );

            // 閉じるボタンをセット
            ImageButton popupCloseButton = new ImageButton( "popup_closebtn.png" ) {
                HeightRequest = 38,
                WidthRequest = 38,
            };
            popupCloseButton.AddTapGesture( () => {
                this.CloseProsess();
            } );

            // The 19 offset is half of the 38-unit button, so the button's center sits on the web
            // view's right edge; the button rides 12 units above the view's top edge.
            popupLayout.Children.Add(
                popupCloseButton,
                xConstraint: Constraint.RelativeToParent( parent => parent.Width / 2 + this.popupWebviewLayoutWidth / 2 - 19 ),
                yConstraint: Constraint.RelativeToParent( parent => ( parent.Height - LayoutResolver.FooterHeight ) / 2 - this.popupWebviewLayoutHeight / 2 - 12 ) );

            return popupLayout;
        }

        /// <summary>
        /// 起動時のポップアップを表示する
        /// </summary>
        /// <param name="popupId">ポップアップ表示ID</param>
        public void ShowStartUpPopupBanner( int popupId )
        {
            // Start-up and resume popups share one code path.
            this.ShowPopupBanner( popupId );
        }

        /// <summary>
        /// 再開時のポップアップを表示する
        /// </summary>
        /// <param name="popupId">ポップアップ表示ID</param>
        public void ShowResumePopupBanner( int popupId )
        {
            this.ShowPopupBanner( popupId );
        }

        /// <summary>
        /// ポップアップを表示する
        /// </summary>
        /// <param name="popupId">ポップアップ表示ID</param>
        private async void ShowPopupBanner( int popupId )
        {
            this.PopupId = popupId;
            this.IsDisplay = true;

            // Posts pop_up_id as a form body to the pop_up_display page; PostUrl returns without
            // waiting for the page, so the scale-in starts right away.
            this.webView.PostUrl( $"{Resolver.AppConfig.TorritiaUrl}{Resolver.AppConfig.TorritiaWebRequestPath}/pop_up_display", $"pop_up_id={this.PopupId}" );

            await this.ScaleIn( 250 );
        }

        /// <summary>
        /// ポップアップ表示を閉じる際の押下処理
        /// </summary>
        private async void CloseProsess()
        {
            await this.ScaleOut( 250 );

            // Records this showing's time only after the scale-out finishes; IsDisplay stays true
            // and TapClose is not called until the save completes.
            await new PopupShow {
                LastShowTime = DateTime.Now,
            }.SaveAsync();

            this.IsDisplay = false;
            this.TapClose?.Invoke();
        }
    }
}
