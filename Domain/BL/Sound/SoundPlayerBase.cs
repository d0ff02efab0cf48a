/*
 * Playback state and controls shared by the BGM and SE players. Subclasses implement Play(name,
 * volume) to fetch a resource and take a player. ResourceName holds the requested track and
 * CurrentPlayerResourceName the one actually started, and Resume compares the two. Volume is the
 * user default, and CurrentVolume is the level last applied.
 */
using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Error;
using Domain.BL.ResourceDownload;
using Domain.BL.User;

namespace Domain.BL.Sound
{
    public abstract class SoundPlayerBase
    {
        protected string ResourceName { get; set; } = string.Empty;

        protected float Volume { get; set; } = 1.0f;

        public float CurrentVolume { get; set; } = 1.0f;

        public string CurrentPlayerResourceName { get; set; } = string.Empty;

        public abstract Task Play(string resourceName, float volume);

        protected VolumeController volumeController = new VolumeController();

        protected IAudioPlayer player { get; set; }

        public async Task Resume()
        {
            if (!Resolver.SoundStatus.isPlayable()) return;
            if (ResourceName.IsNullOrWhiteSpace()) return;
            if (volumeController.IsFadingOut) return;

            // Equal names mean the paused player still holds this track. Otherwise, for example
            // when an earlier Play was skipped because sound was not playable, the track is
            // fetched and played again.
            if (CurrentPlayerResourceName == ResourceName){
                player?.Resume();
            }else{
                await Play(ResourceName);
            }

        }

        public async Task Play(string resourceName)
        {
            // Exceptions from the subclass Play go to ErrorHandler instead of being thrown, so
            // event-driven Resume calls do not fault.
            try{
                await Play(resourceName, Volume);
            }catch(Exception e){
                ErrorHandler.Handle(e);
            }
        }

        public void Pause()
        {
			player?.Pause();
        }

        public void Stop()
        {
			player?.Stop();
			// With both names cleared, Resume returns early until a new Play sets a name.
			ResourceName = string.Empty;
			CurrentPlayerResourceName = string.Empty;
        }

        public void FadeOutStop()
        {
            volumeController?.FadeOut(this);
        }
    
        /// <summary>
        /// Changes the current tune volume.
        /// </summary>
        /// <param name="volume">volume 0 ~ 1.0 </param>
        public void ChangeCurrentPlayingTuneVolume(float volume)
        {
            if (player == null) return;
            // Values outside 0 to 1 are ignored, not clamped.
            if (volume < 0.0f || 1.0f < volume) return;

            player.Volume = volume;
            CurrentVolume = volume;
        }

        /// <summary>
        /// Changes the current tune volume.
        /// </summary>
        /// <param name="percent">Percent. 0~100</param>
        public void ChangeCurrentPlayingTuneVolume(int percent)
        {
            if(percent < 0 || 100 < percent) return;
            // Scales the user default; for example, Volume 0.8 at 50 percent gives 0.4.
            var volume = Volume * percent / 100.0f;
            ChangeCurrentPlayingTuneVolume(volume);
        }

        public void ChangeDefaultsVolume(object sender, ChangeVolumeEventArgs e)
        {
            // The new default also replaces any reduced level on the playing track.
            ChangeCurrentPlayingTuneVolume(e.Volume);
            Volume = e.Volume;
        }

        public void RestoreDefaultsVolume()
        {
            ChangeCurrentPlayingTuneVolume(Volume);
        }

		protected void Play(DownloadResult result)
		{
			if (result == null) return;

			if (result.Status.Equals(ResourceStatus.Download))
			{
				player?.PlayDownload(result.Setting.SavePath);
			}
			else if (result.Status.Equals(ResourceStatus.TryStreaming))
			{
				player?.PlayStreaming(result.Setting.DownloadPath.AbsoluteUri);
			}

			// Recording the started name lets Resume tell that this track is already loaded.
			CurrentPlayerResourceName = result.Setting.ResourceName;
		}

		protected async Task<DownloadResult> GetDownloadResult(ResourceLoader loader)
		{
			var downloadResultStatus = await loader.GetDownloadResultStatus();
			// The factory derives the status from the requested ResourceName and the loader's
			// result.
			var status = new ResourceStatusFactory().Create(ResourceName, downloadResultStatus);
			return new DownloadResult(loader.Setting, status);
		}
    }
}
