using System;

namespace Domain.BL.Sound
{
    /// <summary>
    /// Interface for a service that can play sounds.
    /// </summary>
    public interface IAudioPlayer : IDisposable
    {
        void PlayDownload(string path);

        void PlayStreaming(string path);

        void Resume();

        void Pause();

        void Stop();

        /// <summary>
        /// Both the requested and the current resource names are passed in; the player does not
        /// track them.
        /// </summary>
        bool IsPlayingTheResource(string resourceName, string currentResourceName);

        bool Looping { get; set; }

        float Volume { get; set; }
    }
}
