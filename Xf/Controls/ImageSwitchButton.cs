/*
 * Turns an image into a two-state toggle: tapping flips Enabled, whose setter swaps the displayed
 * image between the on and off files. The control then shrinks to 95% and back over two 50 ms
 * steps, and only afterwards raises Tap. Because the flip happens before the animation, Tap
 * handlers read the new state from Enabled. Setting Enabled from code also swaps the image but
 * raises no Tap.
 */
namespace Xf.Controls
{
    using System;
    using System.Threading.Tasks;
    using Core.Extensions;
    using Xamarin.Forms;

    /// <summary>
    /// 画像切り替えボタン
    /// </summary>
    internal class ImageSwitchButton : ResourceLoadableImage
    {
        /// <summary>
        /// タップイベント
        /// </summary>
        public event EventHandler Tap;

        /// <summary>
        /// スイッチON時のイメージファイル
        /// </summary>
        public string ImageSwichOnFile { get; set; }

        /// <summary>
        /// スイッチOFF時のイメージファイル
        /// </summary>
        public string ImageSwichOffFile { get; set; }

        /// <summary>
        /// スイッチの状態
        /// </summary>
        private bool enabled = true;

        /// <summary>
        /// スイッチの状態
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }

            set
            {
                this.enabled = value;
                // Reloads the image on every set, even when the value is unchanged, so assigning a
                // stored option both records it and shows the matching picture.
                this.SetSourceFromFile( value ? this.ImageSwichOnFile : this.ImageSwichOffFile );
            }
        }

        /// <summary>
        /// 画像によりスイッチを生成するコンストラクタ
        /// </summary>
        /// <param name="fileOn">スイッチON時のイメージファイル</param>
        /// <param name="fileOff">スイッチOFF時のイメージファイル</param>
        public ImageSwitchButton(string fileOn, string fileOff)
        {
            this.ImageSwichOnFile = fileOn;
            this.ImageSwichOffFile = fileOff;
            // Showing the on image matches the initial true value of enabled.
            SetSourceFromFile( this.ImageSwichOnFile );
            this.SetEventHandler();
        }

        /// <summary>
        /// スイッチを生成するコンストラクタ
        /// </summary>
        public ImageSwitchButton()
        {
            this.SetEventHandler();
        }

        /// <summary>
        /// イベントハンドラを設定する。
        /// </summary>
        private void SetEventHandler()
        {
            this.AddTapGesture( this.OnTap );
        }

        /// <summary>
        /// タップイベントを処理する
        /// </summary>
        private async Task OnTap()
        {
            this.Enabled = !this.Enabled;

            await this.ScaleTo( 0.95, 50, Easing.CubicOut );
            await this.ScaleTo( 1.0, 50, Easing.CubicIn );
            if( this.Tap != null )
            {
                this.Tap( this, new EventArgs() );
            }
        }
    }
}
