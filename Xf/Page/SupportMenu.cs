namespace Xf.Page
{
    using System;
    using Core.Extensions;
    using Xamarin.Forms;
    using Xf.Controls;
    using Xf.Controls.SupportMenu;

    /// <summary>
    /// サポートメニュー コントロール
    /// </summary>
    /// <remarks>
    /// タイトル、ヘッダー(BGM・通知の切り替え、遊び方、キャッシュ削除)、リンクボタンを縦に並べる。
    /// </remarks>
    public class SupportMenu : RelativeLayout
    {
        /// <summary>
        /// 表示・非表示のアニメーション時間
        /// </summary>
        private const uint SlideLength = 250;

        /// <summary>
        /// リンクを開くイベント
        /// </summary>
        public event EventHandler<Uri> OnLoadUrl;

        /// <summary>
        /// 操作説明動画を再生するイベント
        /// </summary>
        public event EventHandler OnPlayMovie;

        /// <summary>
        /// キャッシュ削除のタップイベント
        /// </summary>
        public event EventHandler TapCacheClear;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SupportMenu()
        {
            var header = new SupportMenuHeader();
            header.OnTapLoadUrl += this.LoadUrl;
            header.OnTapCacheClear += ( s, e ) => this.TapCacheClear?.Invoke( this, e );

            var detail = new SupportMenuDetail();
            detail.OnTapLoadUrlButton += this.LoadUrl;
            detail.OnTapMovieButton += ( s, e ) => this.OnPlayMovie?.Invoke( this, e );

            var menuLayout = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0 };
            menuLayout.Children.Add( new SupportMenuTitle() );
            menuLayout.Children.Add( header );
            menuLayout.Children.Add( detail );

            this.AddFilledChild( new FillImage( "bg_common.png" ) { Aspect = Aspect.AspectFill } );
            this.AddFilledChild( menuLayout );

            // 初期状態は非表示
            this.IsVisible = false;
        }

        /// <summary>
        /// 表示・非表示を切り替える
        /// </summary>
        public async void SwitchVisible()
        {
            if( this.IsVisible )
            {
                await this.SlideToRightHide( SlideLength );
            }
            else
            {
                await this.SlideToLeftShow( SlideLength );
            }
        }

        /// <summary>
        /// メニューを閉じてリンクを開く
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="url">開くURL</param>
        private void LoadUrl( object sender, Uri url )
        {
            this.SwitchVisible();
            this.OnLoadUrl?.Invoke( this, url );
        }
    }
}
