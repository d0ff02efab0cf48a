using System;
using Core.Extensions;
using Domain.BL.Sound;
using Xamarin.Forms;
using Xf.Controls.Media;

namespace Xf.Page.Movie
{
    /// <summary>
    /// 動画をレイアウト全面に再生するプレイヤー.
    /// </summary>
    public class MoviePlayer
    {
        private readonly MovieType type;
        private readonly RelativeLayout layout;
        private VideoView videoView;

        /// <summary>
        /// 再生が終了した時のイベント.
        /// </summary>
        public event EventHandler OnFinished;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="type">再生する動画の種類.</param>
        /// <param name="layout">動画を重ねるレイアウト.</param>
        public MoviePlayer(MovieType type, RelativeLayout layout)
        {
            this.type = type;
            this.layout = layout;
        }

        /// <summary>
        /// 動画をレイアウトに追加して再生する.
        /// </summary>
        public void Play()
        {
            videoView = new VideoView
            {
                FileSource = type.GetName(),
                BackgroundColor = Color.Black,
                FinishedPlay = OnFinishedPlay,
            };
            layout.AddFilledChild(videoView);
            videoView.Start();
        }

        /// <summary>
        /// 再生終了時処理: 動画を停止し、レイアウトから取り除く.
        /// </summary>
        private void OnFinishedPlay()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                videoView.Stop();
                layout.Children.Remove(videoView);
                OnFinished?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
