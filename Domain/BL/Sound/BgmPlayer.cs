/*
 * Singleton background-music player that loops one m4a track fetched under audio/bgm, starting at
 * the user's BGM volume. It pauses on app sleep, movie play or sound being turned off. It resumes
 * through the base Resume on app resume, movie end or sound being turned on.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.ResourceDownload;

namespace Domain.BL.Sound
{
	public class BgmPlayer : SoundPlayerBase 
	{
		public static readonly BgmPlayer Instance = new BgmPlayer();

		private BgmPlayer()
		{
			Volume = GameRegistry.UserOption.BgmVolume;
			GameRegistry.UserOption.OnChangedBgmPermit += OnChangeSoundStatus;
			GameRegistry.UserOption.OnChangedBgmVolume += ChangeDefaultsVolume;

			Resolver.Resume += (s, e) => ActionExecutor.ExecuteTask(Resume);
			Resolver.Sleep += (s, e) => ActionExecutor.Execute(Pause);
			Resolver.SoundStatus.OnChangeEnabled += OnChangeSoundStatus;
			Resolver.MovieFinished += (s, e) => ActionExecutor.ExecuteTask(Resume);
			Resolver.MoviePlay += (s, e) => ActionExecutor.Execute(Pause);
		}

		public override async Task Play(string resourceName, float volume)
		{
			if (resourceName.IsNullOrWhiteSpace()) return;

			// The name is stored before the playability check, so a later Resume can start this
			// track once sound becomes playable.
			ResourceName = resourceName;

			if (!Resolver.SoundStatus.isPlayable()) return;

			// After a fade-out, clearing the current name makes the track restart instead of
			// counting as already playing.
			if(volumeController.IsFadingOut) CurrentPlayerResourceName = string.Empty;
			volumeController.IsFadingOut = false;

			if (player != null && player.IsPlayingTheResource(resourceName, CurrentPlayerResourceName)) return;

			var result = await GetDownloadResult(new ResourceLoader(resourceName, "audio/bgm", "m4a"));
			if (result.Status.Equals(ResourceStatus.FileNotFound)) return;

			player?.Stop();

			player = Resolver.AudioPlayer;
			player.Looping = true;
			player.Volume = volume;

			// While the app is inactive, the new player is configured but not started.
			if (Resolver.AppliInfo.IsActive == false) return;

			Play(result);
		}

		private void OnChangeSoundStatus(object sender, bool enabled)
		{
			if (enabled) ActionExecutor.ExecuteTask(Resume);
			else ActionExecutor.Execute(Pause);
		}
	}
}
