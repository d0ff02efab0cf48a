using Android.Media;

using Domain.BL.Sound;

namespace Service.Droid.Sound
{
    /// <summary>
    /// MediaPlayerで音を鳴らす (BGM・SEがそれぞれ持つ)
    /// </summary>
    public class AudioPlayer : IAudioPlayer
    {
        private enum State
        {
            Idle,
            Playing,
            Paused,
            Released
        }

        private readonly MediaPlayer player = new MediaPlayer();
        private State state = State.Idle;
        private float volume = 1.0f;

        public AudioPlayer()
        {
            this.player.Completion += (s, e) =>
            {
                this.state = State.Idle;
                this.OnFinish(s, e);
            };
        }

        public bool Looping
        {
            get { return this.player.Looping; }
            set { this.player.Looping = value; }
        }

        public float Volume
        {
            get { return this.volume; }
            set
            {
                this.volume = value;
                if (this.state != State.Released)
                {
                    this.player.SetVolume(value, value);
                }
            }
        }

        /// <summary>
        /// ダウンロード済みのファイルを再生
        /// </summary>
        public void PlayDownload(string path) => this.Play(path);

        /// <summary>
        /// サーバーのファイルをストリーミング再生
        /// </summary>
        public void PlayStreaming(string path) => this.Play(path);

        private void Play(string source)
        {
            this.player.Reset();
            this.player.SetDataSource(source);
            this.player.Prepare();
            this.player.SetVolume(this.volume, this.volume);
            this.state = State.Playing;
            this.player.Start();
        }

        public void Pause()
        {
            if (this.state != State.Playing)
            {
                return;
            }
            this.player.Pause();
            this.state = State.Paused;
        }

        public void Resume()
        {
            if (this.state != State.Paused)
            {
                return;
            }
            this.player.Start();
            this.state = State.Playing;
        }

        public void Stop()
        {
            if (this.state != State.Playing && this.state != State.Paused)
            {
                return;
            }
            this.player.Stop();
            this.state = State.Idle;
        }

        public bool IsPlayingTheResource(string resourceName, string currentResourceName)
            => this.state == State.Playing && resourceName == currentResourceName;

        public void Dispose()
        {
            if (this.state == State.Released)
            {
                return;
            }
            this.player.Release();
            this.state = State.Released;
        }
    }
}
