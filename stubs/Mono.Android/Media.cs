// Stand-in for Mono.Android: the media player, the audio settings (ringer, headset), surfaces, the video and image views.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Media
{
    /// <summary>Plays nothing aloud: prints "[media] start|pause|stop name". The length comes from the file's
    /// MP4 header (a blank placeholder lasts 0 ms); Completion comes on the main looper when it ends, unless Looping.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        static readonly HttpClient http = new HttpClient();
        string source, name;
        long offset, length = -1;
        int duration, position;
        bool prepared, released, playing;
        DateTime startedAt;
        CancellationTokenSource run = new CancellationTokenSource();

        public event EventHandler Completion;

        public bool Looping { get; set; }

        internal float Volume { get; private set; } = 1f;

        public void SetDataSource(string path)
        {
            Reset();
            source = path;
            name = path.Contains("://") ? path : Path.GetFileName(path);
        }

        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
        {
            SetDataSource(fd.Path);
            this.offset = offset;
            this.length = length;
        }

        public void Prepare()
        {
            Check(source != null);
            byte[] data;
            try
            {
                data = source.StartsWith("http") ? http.GetByteArrayAsync(source).Result : File.ReadAllBytes(source);
            }
            catch (Exception e)
            {
                throw new Java.IO.IOException($"Prepare failed: {source}: {e.GetBaseException().Message}");
            }
            var end = length < 0 ? data.Length : (int)Math.Min(data.Length, offset + length);
            duration = DurationOf(data.AsSpan((int)offset, end - (int)offset));
            position = 0;
            prepared = true;
        }

        /// <summary>The movie header's duration in ms (0 when the data has none).</summary>
        static int DurationOf(ReadOnlySpan<byte> data)
        {
            var i = data.IndexOf("mvhd"u8);
            if (i < 0 || i + 36 > data.Length) return 0;
            var v1 = data[i + 4] == 1;
            var scale = BinaryPrimitives.ReadUInt32BigEndian(data.Slice(i + (v1 ? 24 : 16)));
            var units = v1 ? BinaryPrimitives.ReadUInt64BigEndian(data.Slice(i + 28)) : BinaryPrimitives.ReadUInt32BigEndian(data.Slice(i + 20));
            return scale == 0 ? 0 : (int)(units * 1000 / scale);
        }

        public void Start()
        {
            Check(prepared);
            if (playing) return;
            playing = true;
            startedAt = DateTime.Now;
            Android.Device.Print("media", $"start {name}");
            var token = (run = new CancellationTokenSource()).Token;
            Task.Delay(duration - position, token).ContinueWith(_ => new Handler(Looper.MainLooper).Post(() =>
            {
                if (token.IsCancellationRequested || Looping) return;
                playing = false;
                position = duration;
                Completion?.Invoke(this, EventArgs.Empty);
            }), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public void Pause()
        {
            Check(prepared);
            if (!playing) return;
            position = CurrentPosition;
            playing = false;
            run.Cancel();
            Android.Device.Print("media", $"pause {name}");
        }

        public void Stop()
        {
            Check(!released);
            if (prepared) Android.Device.Print("media", $"stop {name}");
            run.Cancel();
            playing = prepared = false;
            position = 0;
        }

        public void Reset()
        {
            Check(!released);
            if (playing) Stop();
            prepared = false;
            source = null;
            offset = 0;
            length = -1;
        }

        public void Release()
        {
            if (released) return;
            if (playing) Stop();
            released = true;
        }

        public void SetVolume(float leftVolume, float rightVolume)
        {
            Check(!released);
            Volume = Math.Max(leftVolume, rightVolume);
        }

        public void SetDisplay(ISurfaceHolder sh)
        {
            Check(!released);
        }

        public virtual bool IsPlaying
        {
            get
            {
                Check(!released);
                return playing;
            }
        }

        public virtual int CurrentPosition
            => IsPlaying ? Math.Min(duration, position + (int)(DateTime.Now - startedAt).TotalMilliseconds) : position;

        public virtual int Duration
        {
            get
            {
                Check(prepared);
                return duration;
            }
        }

        void Check(bool state)
        {
            if (released || !state) throw new Java.Lang.IllegalStateException("MediaPlayer called in state " + (released ? "released" : "idle"));
        }
    }

    public enum RingerMode { Silent = 0, Vibrate = 1, Normal = 2 }

    /// <summary>The phone's sound settings. Setting RingerMode or WiredHeadsetOn (the host's hooks: a person flips
    /// the switch or plugs a headset) broadcasts the change as the system does.</summary>
    public class AudioManager : Java.Lang.Object
    {
        public const string RingerModeChangedAction = "android.media.RINGER_MODE_CHANGED";
        public const string ExtraRingerMode = "android.media.EXTRA_RINGER_MODE";
        RingerMode ringerMode = RingerMode.Normal;
        bool wiredHeadsetOn;

        public RingerMode RingerMode
        {
            get => ringerMode;
            set
            {
                ringerMode = value;
                Android.App.Application.Context.SendBroadcast(new Intent(RingerModeChangedAction).PutExtra(ExtraRingerMode, (int)value));
            }
        }

        public bool WiredHeadsetOn
        {
            get => wiredHeadsetOn;
            set
            {
                wiredHeadsetOn = value;
                Android.App.Application.Context.SendBroadcast(new Intent(Intent.ActionHeadsetPlug).PutExtra("state", value ? 1 : 0));
            }
        }
    }
}

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
    }

    public enum Format { Rgba8888 = 1 }
}

namespace Android.Views
{
    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
    }

    /// <summary>Its surface is there once the view is: an added callback hears SurfaceCreated on the main looper,
    /// and SurfaceDestroyed when the view is disposed.</summary>
    public class SurfaceView : View
    {
        readonly SurfaceHolder holder = new SurfaceHolder();

        public SurfaceView(Context context) : base(context)
        {
        }

        public ISurfaceHolder Holder => holder;

        protected override void Dispose(bool disposing)
        {
            if (disposing) holder.Destroy();
            base.Dispose(disposing);
        }

        sealed class SurfaceHolder : ISurfaceHolder
        {
            readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();

            public void AddCallback(ISurfaceHolderCallback callback)
            {
                callbacks.Add(callback);
                new Handler(Looper.MainLooper).Post(() =>
                {
                    if (callbacks.Contains(callback)) callback.SurfaceCreated(this);
                });
            }

            public void RemoveCallback(ISurfaceHolderCallback callback) => callbacks.Remove(callback);

            public void Destroy()
            {
                foreach (var callback in callbacks.ToArray()) callback.SurfaceDestroyed(this);
                callbacks.Clear();
            }
        }
    }
}

namespace Android.Widget
{
    public class VideoView : SurfaceView
    {
        public VideoView(Context context) : base(context)
        {
        }

        public override string ToString() => "VideoView";
    }

    /// <summary>The playback controls over a player; nothing is drawn, so only whether they show is kept.</summary>
    public class MediaController : View
    {
        public interface IMediaPlayerControl
        {
            bool CanPause();
            bool CanSeekBackward();
            bool CanSeekForward();
            int BufferPercentage { get; }
            int CurrentPosition { get; }
            int Duration { get; }
            bool IsPlaying { get; }
            void Start();
            void Pause();
        }

        IMediaPlayerControl player;
        View anchor;

        public MediaController(Context context) : base(context)
        {
        }

        public bool IsShowing { get; private set; }

        public void SetMediaPlayer(IMediaPlayerControl player) => this.player = player;

        public void SetAnchorView(View view) => anchor = view;

        public void Show() => IsShowing = player != null && anchor != null;

        public void Hide() => IsShowing = false;
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }
    }
}
