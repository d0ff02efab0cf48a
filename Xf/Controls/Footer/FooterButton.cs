/*
 * Shows one footer button as an image and raises Tap when an enabled button is tapped. The caller
 * passes a FooterButtonSetting, then calls either SetFooterButton or SetDefaultFooterButton.
 * SetFooterButton loads the display image from a URL after checking that it can be fetched, while
 * SetDefaultFooterButton loads a named file through ResourceLoader. Both register OnTap. When the
 * remote check fails, the image comes from the matching DefaultFooterButton entry instead.
 */
using System;

using Domain.BL.Footer;
using Xamarin.Forms;
using Core.Extensions;
using System.Threading.Tasks;
using Xf.Resources;
using System.Net;
using FFImageLoading.Forms;
using FFImageLoading;

namespace Xf.Controls.Footer
{
    public class FooterButton : Image
    {
        /// <summary>
        /// タップイベント
        /// </summary>
        public EventHandler Tap;

        /// <summary>
        /// ボタンの持っている情報
        /// </summary>
        public FooterButtonSetting ButtonInfomation = new FooterButtonSetting();
        
        /// <summary>
        /// デフォルトのボタン設定
        /// </summary>
        private DefaultFooterButton Default = new DefaultFooterButton();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="footerButtonSetting">ボタンの情報</param>
        public FooterButton(FooterButtonSetting footerButtonSetting) : base()
        {
            // Replaces the placeholder from the field initializer. A null argument makes both Set
            // methods throw NullReferenceException on their first check.
            ButtonInfomation = footerButtonSetting;
        }

        /// <summary>
        /// フッターのボタンをセットする
        /// </summary>
        public void SetFooterButton()
        {
			//ボタン画像名がない場合は終了
			if (ButtonInfomation.FooterButtonImage.ImageFileName == string.Empty)
				return;

            SetSourceFromUrl(ButtonInfomation.GetDisplayImageUrl());
            //ボタンのイベント登録
            this.AddTapGesture(OnTap);
        }

        /// <summary>
        /// デフォルトの画像をセットする
        /// </summary>
        public void SetDefaultFooterButton()
        {
			//ボタン画像名がない場合は終了
			if (ButtonInfomation.FooterButtonImage.ImageFileName == string.Empty)
				return;

			SetSourceFromFile(ButtonInfomation.GetDisplayImageFileName());
			//ボタンのイベント登録
			this.AddTapGesture(OnTap);
        }

        /// <summary>
        /// 画像の有無判定
        /// </summary>
        /// <returns><c>true</c>, if image exists was remoted, <c>false</c> otherwise.</returns>
        /// <param name="uri">URI.</param>
        private bool RemoteImageExists(Uri uri)
        {
            var req = (HttpWebRequest)WebRequest.Create (uri);

            try {
                // The request runs on a separate task that the caller waits on, so this method
                // blocks until the server answers or fails. Any failure, including the
                // WebException thrown for a non-success status, surfaces through Result and Wait
                // and becomes false.
                var responseTask = new Task(() => { req.GetResponseAsync().Result.Dispose(); });
                responseTask.Start();
                responseTask.Wait();
            } 
            catch {
                // Any exception will returns false.
                return false;
            }
			return true;
        }

        /// <summary>
        /// サーバー上から引っ張ってきた画像をセットする
        /// </summary>
        /// <param name="uri">URI.</param>
        private void SetSourceFromUrl(Uri uri)
        {
			if (RemoteImageExists(uri)) {
                var image = new CachedImage {
                    Source = ImageSource.FromUri (uri),
                    CacheDuration = System.TimeSpan.FromDays (7)
                };
                this.Source = image.Source;
			} 
            else 
            {
                CachedImage.ClearCache(FFImageLoading.Cache.CacheType.All);
                // A failed check clears every FFImageLoading cache, then uses the default main
                // image for this Order. For example, Order 3 reads index 2, the footer_room_g.png
                // entry.
                this.Source = ResourceLoader.Image(Default.DefaultInfomation[ButtonInfomation.Order-1].FooterButtonImage.ImageFileName);
			}
        }

        private void SetSourceFromFile(string file)
        {
            this.Source = ResourceLoader.Image(file);
        }

        /// <summary>
        /// ボタンがタップされた際の処理
        /// </summary>
        private async Task OnTap()
        {
            //EventHandlerにイベント登録
            if (!ButtonInfomation.Enabled)
                return;
            
			// Shrinks the button to 95% over 50 ms, then restores it over another 50 ms. Tap is
			// raised only after both steps finish.
			await this.ScaleTo(0.95, 50, Easing.CubicOut);
			await this.ScaleTo(1.0, 50, Easing.CubicIn);
               
            Tap?.Invoke(this, new EventArgs());
        }
    }
}
