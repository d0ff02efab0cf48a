/*
 * Gives shared code a video control whose actual playback is carried out by whatever delegates are
 * assigned to StartAction, StopAction and FinishedPlay. Start, Stop and FinishPlay each run their
 * delegate if it is set and then notify Resolver: Start through OnMoviePlay, the other two through
 * OnMovieFinished. Listeners therefore hear about the change even when no delegate is assigned.
 */
namespace Xf.Controls.Media
{
    using System;
    using Core.Extensions;
    using Domain;
    using Xamarin.Forms;

    /// <summary>
    /// 動画再生ビューコントロール
    /// </summary>
    public class VideoView : View
    {
        /// <summary>
        /// FileSourceプロパティ
        /// </summary>
        public static readonly BindableProperty FileSourceProperty = BindableProperty.Create<VideoView, string>( p => p.FileSource, string.Empty, BindingMode.TwoWay );

        /// <summary>
        /// 動画停止アクション
        /// </summary>
        public Action StopAction;

        /// <summary>
        /// 動画再生アクション
        /// </summary>
        public Action StartAction;

        /// <summary>
        /// ストリーム終了時アクション
        /// </summary>
        public Action FinishedPlay;

        /// <summary>
        /// 動画のコントローラ表示可否状態
        /// </summary>
        public bool IsContorollerHidden { get; set; }

        /// <summary>
        /// 動画再生面がWebViewから再生されているか
        /// </summary>
        public bool IsPlayFromWebView { get; set; }

        /// <summary>
        /// 動画ファイルパス or URLを取得／設定する
        /// </summary>
        public string FileSource
        {
            get
            {
                return ( string )this.GetValue( FileSourceProperty );
            }
            set
            {
                this.SetValue( FileSourceProperty, value );
            }
        }

        /// <summary>
        /// 現在の動画を停止する
        /// </summary>
        public void Stop()
        {
            this.StopAction?.Invoke();
            Resolver.OnMovieFinished( this, EventArgs.Empty );
        }

        /// <summary>
        /// 動画の再生を終了する
        /// </summary>
        public void FinishPlay()
        {
            this.FinishedPlay?.Invoke();
            Resolver.OnMovieFinished( this, EventArgs.Empty );
        }

        /// <summary>
        /// 動画を再生する
        /// </summary>
        internal void Start()
        {
            this.StartAction?.Invoke();
            // After the notification, Start also records in the user options that a movie has
            // played; neither Stop nor FinishPlay resets that flag.
            Resolver.OnMoviePlay( this, EventArgs.Empty );
            // ユーザ選択か再生したとき
            GameRegistry.UserOption.IsMoviePlay = true;
        }
    }
}
