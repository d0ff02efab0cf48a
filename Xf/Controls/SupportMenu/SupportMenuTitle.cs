/*
 * Shows the support menu's title image stretched to the web view width, with its height kept to a
 * 480 by 75 design ratio. It also exposes a fixed HeaderHeight, taken from a 550 by 79 ratio (54
 * for a 375-wide view), which SupportMenuDetail subtracts when sizing its body.
 */
namespace Xf.Controls.SupportMenu
{
    using System;
    using Domain.BL.Layout;
    using Xamarin.Forms;

    /// <summary>
    /// サポートメニュータイトルコントロール
    /// </summary>
    public class SupportMenuTitle : RelativeLayout
    {
        /// <summary>
        /// ヘッダーの高さ
        /// </summary>
        public static float HeaderHeight { get; } = (int)Math.Ceiling( LayoutResolver.WebViewWidth / 550.0f * 79.0f );

        /// <summary>
        /// 閉じる操作ハンドラ
        /// </summary>
        public Action TapClose { private get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SupportMenuTitle()
        {
            var titleBar = new FillImage( "img_header.png" ) {
                HeightRequest = (int)Math.Ceiling( LayoutResolver.WebViewWidth / 480.0f * 75.0f ),
                WidthRequest = LayoutResolver.WebViewWidth,
                Aspect = Aspect.AspectFit
            };
            this.Children.Add( titleBar, Constraint.Constant( 0 ), Constraint.Constant( 0 ), Constraint.RelativeToParent( parent => parent.Width ) );
        }
    }
}
