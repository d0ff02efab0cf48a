/*
 * Builds the support menu's header: a centered row of four square icons for sound, notifications,
 * how-to-play and cache deletion, optionally framed above and below by line images. HeaderHeight
 * starts at zero and grows while the row and lines are built, so SetHeaderMenuLayout must run
 * before the constructor applies it as HeightRequest. The two toggles write their new state
 * straight into GameRegistry.UserOption. The link and cache icons only re-raise OnTapLoadUrl and
 * OnTapCacheClear for the owner to handle.
 */
namespace Xf.Controls.SupportMenu
{
    using System;
    using Domain;
    using Domain.BL.Layout;
    using Domain.Config.Support;
    using Xamarin.Forms;

    /// <summary>
    /// サポートメニュー ヘッダー コントロール
    /// </summary>
    internal class SupportMenuHeader : RelativeLayout
    {
        /// <summary>
        /// リンクを開くタップイベント
        /// </summary>
        public event EventHandler<Uri> OnTapLoadUrl;

        /// <summary>
        /// キャッシュ削除のタップイベント
        /// </summary>
        public event EventHandler OnTapCacheClear;

        /// <summary>
        /// ヘッダーの高さ
        /// </summary>
        private double HeaderHeight { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SupportMenuHeader()
        {
            // Called first because it fills HeaderHeight; reading the height before this call
            // would give zero.
            var menuLayout = this.SetHeaderMenuLayout();

            this.HeightRequest = this.HeaderHeight;
            this.WidthRequest = LayoutResolver.WebViewWidth;
            this.Children.Add( menuLayout, Constraint.Constant( 0 ), Constraint.Constant( 0 ), Constraint.RelativeToParent( parent => parent.Width ) );
        }

        /// <summary>
        /// ヘッダーのレイアウトを設定する
        /// </summary>
        /// <returns>設定したStackLayout</returns>
        private StackLayout SetHeaderMenuLayout()
        {
            float lineSpace = 0f;
            var headerMenuLayout = new StackLayout {
                Padding = new Thickness( 0, 0, 0, 0 ),
                Spacing = lineSpace
            };

            float resourceWidth = 550f;
            float resourceHeight = 30f;
            // Line images are scaled from a 550 by 30 design; a 375-wide web view gives
            // ceil(20.45) = 21.
            int resolveLineHeight = (int)Math.Ceiling( LayoutResolver.WebViewWidth / resourceWidth * resourceHeight );
            // Devices whose aspect is from 1.5 up to but not including 1.56 get the icon row alone
            // with no lines, so their header is shorter by two line heights.
            if( 1.5 <= LayoutResolver.DeviceAspect && LayoutResolver.DeviceAspect < 1.56f )
            {
                headerMenuLayout.Children.Add( this.SetMenuHeaderMenuButtonLayout() );
            }
            else
            {
                var line1 = new FillImage( "line.png" ) {
                    HeightRequest = resolveLineHeight,
                    WidthRequest = LayoutResolver.WebViewWidth,
                    Aspect = Aspect.AspectFit
                };
                // lineSpace is zero, so each line adds just its own height to HeaderHeight.
                this.HeaderHeight += resolveLineHeight + lineSpace;
                var line2 = new FillImage( "line.png" ) {
                    HeightRequest = resolveLineHeight,
                    WidthRequest = LayoutResolver.WebViewWidth,
                    Aspect = Aspect.AspectFit
                };
                this.HeaderHeight += resolveLineHeight + lineSpace;
                headerMenuLayout.Children.Add( line1 );
                headerMenuLayout.Children.Add( this.SetMenuHeaderMenuButtonLayout() );
                headerMenuLayout.Children.Add( line2 );
            }

            return headerMenuLayout;
        }

        /// <summary>
        /// ヘッダー・メニュー部分を設定する
        /// </summary>
        /// <returns>設定したStackLayout</returns>
        private StackLayout SetMenuHeaderMenuButtonLayout()
        {
            int iconCount = 4;
            var iconSpace = 10;

            var buttonLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center };

            buttonLayout.Padding = new Thickness( 0, 0, 0, 0 );
            buttonLayout.Spacing = iconSpace;
            // With a web view width W, each icon is W/4 - 10, so four icons and three 10-unit gaps
            // take about W - 10 and fit centered in the row.
            var iconSize = LayoutResolver.WebViewWidth / iconCount - iconSpace;

            var soundButton = new ImageSwitchButton( "icon_bgm_on.png", "icon_bgm_off.png" ) {
                HeightRequest = iconSize,
                WidthRequest = iconSize,
            };
            // Seeds the toggle from the stored option; the setter also swaps to the matching
            // image.
            soundButton.Enabled = GameRegistry.UserOption.IsPermitSound;
            soundButton.Tap += ( s, e ) => {
                // ImageSwitchButton flips Enabled before raising Tap, so this stores the state
                // after the tap.
                GameRegistry.UserOption.IsPermitSound = ( (ImageSwitchButton)s ).Enabled;
            };

            var notice = new ImageSwitchButton( "icon_on.png", "icon_off.png" ) {
                HeightRequest = iconSize,
                WidthRequest = iconSize,
            };
            notice.Enabled = GameRegistry.UserOption.IsPermitNotification;
            notice.Tap += ( s, e ) => {
                GameRegistry.UserOption.IsPermitNotification = ( (ImageSwitchButton)s ).Enabled;
            };

            var play = new ImageButtonWithLoadUrl( "icon_play.png", SupportConfig.HowToPlayUrl ) {
                HeightRequest = iconSize,
                WidthRequest = iconSize
            };

            play.Enabled = GameRegistry.Player.IsMember;

            // Forwards the URI from the button's event unchanged.
            play.OnLoadUrl += ( s, u ) => this.OnTapLoadUrl?.Invoke( this, u );

            var deleteCache = new ImageButton( "icon_del_cache.png" ) {
                HeightRequest = iconSize,
                WidthRequest = iconSize
            };

            deleteCache.Tap += ( s, e ) => this.OnTapCacheClear?.Invoke( this, e );

            // Adds the icon row's height once per call; with lines, the total is two line heights
            // plus one icon size.
            this.HeaderHeight += iconSize;

            buttonLayout.Children.Add( soundButton );
            buttonLayout.Children.Add( notice );
            buttonLayout.Children.Add( play );
            buttonLayout.Children.Add( deleteCache );
            return buttonLayout;
        }
    }
}
