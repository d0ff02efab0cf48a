/*
 * Builds the support menu's body: a vertical stack of seven link buttons and one movie button,
 * each scaled from a 414 by 55 design to the web view width. The transfer and purchase-history
 * buttons are enabled only for members. Link taps are re-raised as OnTapLoadUrlButton carrying
 * that button's Uri, and the movie button's tap as OnTapMovieButton. The constructor then spreads
 * the height left below the title and above the footer evenly between the buttons.
 */
namespace Xf.Controls.SupportMenu
{
    using System;
    using Domain;
    using Domain.BL.Layout;
    using Domain.Config.Support;
    using Xamarin.Forms;

    /// <summary>
    /// サポートメニュー リンクボタンコントロール
    /// </summary>
    internal class SupportMenuDetail : StackLayout
    {
        /// <summary>
        /// ボタン押下時のイベントハンドラ
        /// </summary>
        public event EventHandler<Uri> OnTapLoadUrlButton;

        /// <summary>
        /// 操作説明動画押下時のイベントハンドラ
        /// </summary>
        public event EventHandler OnTapMovieButton;

        /// <summary>
        /// ボタンの長さ(Width) iPhone向けリソースの長さ
        /// </summary>
        private const float ResourceWidth = 414f;

        /// <summary>
        /// ボタンの長さ(Height) iPhone向けリソースの長さ
        /// </summary>
        private const float ResourceHeight = 55f;

        /// <summary>
        /// 解像度補正後のボタンの長さ(Width)
        /// </summary>
        private readonly double ResolveButtonWidth = LayoutResolver.WebViewWidth;

        /// <summary>
        /// 解像度補正後のボタンの長さ(Height)
        /// </summary>
        private readonly double ResolveButtonHeight = (int)Math.Ceiling( LayoutResolver.WebViewWidth / ResourceWidth * ResourceHeight );

        /// <summary>
        /// レイアウトの高さ
        /// </summary>
        /// <remarks>
        /// 画面高さ - フッター高さ - ヘッダー高さ
        /// </remarks>
        private readonly double LayoutHeight = Resolver.Device.ScreenHeight - LayoutResolver.FooterHeight - SupportMenuTitle.HeaderHeight;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SupportMenuDetail()
        {
            this.Orientation = StackOrientation.Vertical;
            // Field initializers have already run here, so the scaled button sizes and
            // LayoutHeight are available; LayoutHeight depends on SupportMenuTitle.HeaderHeight.
            this.Children.Add( this.BuildButtonLoadUrl( "btn_inquiry.png", SupportConfig.ContactUrl ) );
            var transfer = this.BuildButtonLoadUrl( "btn_data_switching.png", SupportConfig.TransferUrl );
            transfer.Enabled = GameRegistry.Player.IsMember;
            this.Children.Add( transfer );
            this.Children.Add( this.BuildButtonLoadUrl( "btn_covering_device.png", SupportConfig.DeviceUrl ) );
            this.Children.Add( this.BuildButtonLoadUrl( "btn_terms_of_service.png", SupportConfig.AgreementUrl ) );
            this.Children.Add( this.BuildButtonLoadUrl( "btn_sct.png", SupportConfig.LicenseUrl ) );
            this.Children.Add( this.BuildButtonLoadUrl( "btn_privacy_policy.png", SupportConfig.PrivacyUrl ) );
            var history = this.BuildButtonLoadUrl( "btn_purchase_history.png", SupportConfig.HistoryUrl );
            history.Enabled = GameRegistry.Player.IsMember;
            this.Children.Add( history );
            this.Children.Add( this.BuildButtonPlayMovie( "btn_movie.png" ) );
            // 縦間隔 = (レイアウトの高さ - (ボタンの個数 * ボタンの高さ)) / (ボタンの個数 + 1)
            var spacing = ( this.LayoutHeight - ( this.Children.Count * this.ResolveButtonHeight ) ) / ( this.Children.Count + 1 );
            // オーバーフローした時の救済処置。（ボタンの個数が多く、隙間を作れない * デバイスサイズが小さすぎる場合）
            if( spacing <= 0.0d )
            {
                // When the buttons do not fit, the gaps collapse to zero and the buttons simply
                // stack past the available height.
                spacing = 0.0d;
            }
            // Example with a 375-wide web view, a 667 screen and a 50 footer: buttons are
            // ceil(375/414*55) = 50 high and the title takes 54, so 563 remains. Eight buttons
            // leave 163, split into nine gaps of about 18.1. The HeightRequest below then
            // subtracts one gap, giving about 544.9.
            this.Spacing = spacing;

            // レイアウト調整の為、ボタンの間隔をHeightから差し引いて、レイアウトを調整
            // レイアウトの余白にボタンが食い込んでしまう為
            this.HeightRequest = this.LayoutHeight - spacing;
        }

        /// <summary>
        /// リンクボタンを構築する
        /// </summary>
        /// <param name="imageFileName">表示するリンクボタンの画像ファイル名</param>
        /// <param name="linkUrl">リンクボタンを押した際に飛ぶURL</param>
        /// <returns>リンクボタンコントロール</returns>
        private ImageButtonWithLoadUrl BuildButtonLoadUrl( string imageFileName, Uri linkUrl )
        {
            var button = new ImageButtonWithLoadUrl( imageFileName, linkUrl ) {
                HeightRequest = this.ResolveButtonHeight,
                WidthRequest = this.ResolveButtonWidth,
            };

            button.OnLoadUrl += ( s, e ) => {
                // Raises the event with the captured linkUrl rather than anything from the
                // button's own event, so each handler receives its button's address.
                this.OnTapLoadUrlButton?.Invoke( this, linkUrl );
            };

            return button;
        }

        /// <summary>
        /// 操作説明動画再生ボタンを構築する。
        /// </summary>
        /// <param name="imageFileName">表示する再生ボタンの画像ファイル名</param>
        /// <returns>再生ボタンコントロール</returns>
        private ImageButton BuildButtonPlayMovie( string imageFileName )
        {
            var button = new ImageButton( imageFileName ) {
                HeightRequest = this.ResolveButtonHeight,
                WidthRequest = this.ResolveButtonWidth,
            };
            // Passes EventArgs.Empty rather than the button's own args.
            button.Tap += ( s, e ) => this.OnTapMovieButton?.Invoke( this, EventArgs.Empty );

            return button;
        }
    }
}
