/*
 * Renders the Forms VideoView with a native Android VideoView and plays a packaged asset file
 * through MediaPlayerProvider. The element's StartAction registers this renderer as a
 * surface-holder callback. SurfaceCreated then builds and prepares the player, binds it to the
 * surface and starts it. SurfaceDestroyed stops and releases the player and unregisters the
 * callback. App-level Resume and Sleep events resume or pause playback. The isSurfaceDestory flag,
 * shared by these handlers, tells them whether the current player still has a surface.
 */
using System;
using Android.Media;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xf.Controls.Media;
using Domain.BL.Error;

[assembly: ExportRenderer(typeof(VideoView), typeof(Xf.Droid.Controls.Media.VideoViewRenderer))]

namespace Xf.Droid.Controls.Media
{
    public class VideoViewRenderer : ViewRenderer<VideoView, Android.Widget.VideoView>, ISurfaceHolderCallback
    {
        /// <summary>
        /// Null until SurfaceCreated builds a player and null again after SurfaceDestroyed releases
        /// it, which is why the other members use null-conditional calls.
        /// </summary>
        MediaPlayerProvider player;
        /// <summary>
        /// Created on the first AttachMediaController call and reused afterwards for every later
        /// player.
        /// </summary>
        Android.Widget.MediaController mediaController;
        Android.Widget.VideoView videoView;

        public void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height)
        {
            isSurfaceDestory = false;
        }

        /// <summary>
        /// True from SurfaceDestroyed until the next SurfaceCreated or SurfaceChanged. MovieResume
        /// reads it to choose between restarting the existing player and re-registering the
        /// callback, and the Completion handler reads it to decide whether to notify the element.
        /// </summary>
        bool isSurfaceDestory;
        /// <summary>
        /// Copied from the element. When set, playback hides the status bar and StopAction shows it
        /// again.
        /// </summary>
        bool isPlayFromWebView;
        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            this.isSurfaceDestory = true;
            // With the callback removed, a later surface does not rebuild the player until Start
            // registers it again.
            holder.RemoveCallback(this);

            if (this.mediaController != null)
            {
                this.mediaController.Hide();
            }
            if (this.player == null)
            {
                return;
            }
            // Stop is called only while playing, but Release always runs. Nulling the field
            // afterwards turns later player calls into no-ops.
            if (this.player.IsPlaying)
            {
                this.player?.Stop();
            }
            this.player?.Release();
            this.player = null;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<VideoView> e)
        {
            base.OnElementChanged(e);
            // Detaching from an old element unsubscribes the app lifecycle handlers, so Resume and
            // Sleep no longer reach this renderer through it.
            if (e.OldElement != null)
            {
                Domain.Resolver.Resume -= MovieResume;
                Domain.Resolver.Sleep -= MovieSleep;
            }
            if (e.NewElement == null)
            {
                return;
            }
            e.NewElement.StartAction = this.Start;
            // Stops the player without releasing it and leaves the surface callback registered;
            // release happens only in SurfaceDestroyed.
            e.NewElement.StopAction = () => {
                if (this.mediaController != null)
                {
                    mediaController.Visibility = ViewStates.Gone;
                }
                this.player?.Stop();
                Domain.Resolver.Resume -= MovieResume;
                Domain.Resolver.Sleep -= MovieSleep;
                if (isPlayFromWebView)
                {
                    Service.Droid.App.Instance.ShowStatusBar?.Invoke();
                }
            };
            this.isPlayFromWebView = e.NewElement.IsPlayFromWebView;
            // Each new element gets a fresh native VideoView; playback waits until StartAction is
            // invoked.
            this.videoView = new Android.Widget.VideoView(Context);
            this.SetNativeControl(videoView);
            Domain.Resolver.Resume += MovieResume;
            Domain.Resolver.Sleep += MovieSleep;
        }

        /// <summary>
        /// If the surface survived, the paused player just resumes. Otherwise Start re-registers
        /// the callback so that a new surface rebuilds the player.
        /// </summary>
        void MovieResume(object s, EventArgs e)
        {
            if (this.isSurfaceDestory == false)
            {
                this.player?.Start();
                return;
            }
            this.Start();
        }

        void MovieSleep(object s, EventArgs e)
        {
            this.player?.Pause();
        }

        public void Start()
        {
            // Nothing plays until SurfaceCreated runs; this registration is what connects the
            // renderer to the holder's surface events.
            this.Control?.Holder?.AddCallback(this);
        }

        /// <summary>
        /// Opens Element.FileSource from the app assets and prepares the player synchronously. The
        /// start offset and length select the asset's bytes inside the file descriptor.
        /// </summary>
        void SetPlayer()
        {
            if (isPlayFromWebView)
            {
                Service.Droid.App.Instance.HideStatusBar?.Invoke();
            }
            var provider = new MediaPlayerProvider();
            // The using block disposes the asset descriptor once the data source is set and the
            // player is prepared.
            using (var asset = Service.Droid.App.Instance.Assets.OpenFd(this.Element.FileSource))
            {
                if (asset == null)
                {
                    throw new Java.IO.FileNotFoundException(string.Format("file name: {0}", this.Element.FileSource));
                }

                provider.SetDataSource(asset.FileDescriptor, asset.StartOffset, asset.Length);
                provider.Prepare();
                this.player = provider;
            }
            // The controller is attached only when the element does not ask for it to be hidden.
            if (this.Element.IsContorollerHidden == false)
            {
                AttachMediaController(provider);
            }
        }

        /// <summary>
        /// An existing controller is simply rebound to the new player. Only on first creation is it
        /// anchored to this renderer and given a Touch handler, so the handler is added once.
        /// </summary>
        void AttachMediaController(MediaPlayerProvider mediaPlayer)
        {
            if (this.mediaController != null)
            {
                this.mediaController.SetMediaPlayer(mediaPlayer);
                this.mediaController.Show();
                return;
            }
            this.mediaController = new Android.Widget.MediaController(Context);
            this.mediaController.SetMediaPlayer(mediaPlayer);
            this.mediaController.SetAnchorView(this);
            this.mediaController.Enabled = true;
            this.mediaController.Show();
            this.Touch += (s, e) => {
                if (this.mediaController == null)
                {
                    return;
                }
                if (this.mediaController.IsShowing)
                {
                    this.mediaController?.Hide();
                    return;
                }
                this.mediaController?.Show();
            };
        }

        /// <summary>
        /// Toggles controller visibility with the same steps as the Touch handler added in
        /// AttachMediaController.
        /// </summary>
        private void Switch(object s, EventArgs e)
        {
            if (this.mediaController == null)
            {
                return;
            }
            if (this.mediaController.IsShowing)
            {
                this.mediaController?.Hide();
                return;
            }
            this.mediaController?.Show();
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            isSurfaceDestory = false;
            SetPlayer();
            // Each new player gets its own Completion handler. It notifies the element only while
            // the surface is not flagged destroyed.
            player.Completion += (s, me) =>
            {
                if (this.isSurfaceDestory == true)
                {
                    return;
                }
                this.Element?.FinishedPlay();
            };
            // The display must be set before Start so that frames render onto this holder's
            // surface.
            this.player.SetDisplay(holder);
            this.player.Start();
        }

        /// <summary>
        /// A MediaPlayer that also acts as the MediaController's control interface. The overridden
        /// getters report an exception and return 0 or false instead of throwing, so a failing
        /// query from the controller yields a neutral value.
        /// </summary>
        public class MediaPlayerProvider : MediaPlayer, Android.Widget.MediaController.IMediaPlayerControl
        {
            public bool CanPause()
            {
                return true;
            }

            public bool CanSeekBackward()
            {
                return true;
            }

            public bool CanSeekForward()
            {
                return true;
            }
 
            public override int CurrentPosition
            {
                get
                {
                    try
                    {
                        return base.CurrentPosition;
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.Handle(ex);
                        return 0;
                    }
                }
            }
            
            public override int Duration
            {
                get
                {
                    try
                    {
                        return base.Duration;
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.Handle(ex);
                        return 0;
                    }
                }
            }

            public override bool IsPlaying
            {
                get
                {
                    try
                    {
                        return base.IsPlaying;
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.Handle(ex);
                        return false;
                    }
                }
            }

            /// <summary>
            /// Always reports 0.
            /// </summary>
            public int BufferPercentage
            {
                get
                {
                    return 0;
                }
            }
        }
    }
}
