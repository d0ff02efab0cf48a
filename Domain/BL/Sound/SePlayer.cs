/*
 * Singleton sound-effect player. Each Play fetches an m4a under audio/se, disposes the previous
 * player and plays the new one once at the given volume. It stops, clearing both remembered names,
 * on app sleep, movie play, or when sound or BGM permission is turned off; turning them back on
 * does nothing here.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.ResourceDownload;

namespace Domain.BL.Sound
{
	public class SePlayer : SoundPlayerBase
	{
		public static readonly SePlayer Instance = new SePlayer();

		private SePlayer()
		{
			Volume = GameRegistry.UserOption.SeVolume;
			GameRegistry.UserOption.OnChangedBgmPermit += OnChangeSoundStatus;
			GameRegistry.UserOption.OnChangedSeVolume += ChangeDefaultsVolume;

            //他アプリケーションの終了でBGMのストップが外れたときは、アプリが非アクティブではなくなっている
			Resolver.Sleep += (s, e) => ActionExecutor.Execute(Stop); 

			Resolver.SoundStatus.OnChangeEnabled += OnChangeSoundStatus;
			Resolver.MoviePlay += (s, e) => ActionExecutor.Execute(Stop);
		}

		public override async Task Play(string resourceName, float volume)
		{
			if (resourceName.IsNullOrWhiteSpace()) return;

			ResourceName = resourceName;

			if (!Resolver.SoundStatus.isPlayable()) return;

			var result = await GetDownloadResult(new ResourceLoader(resourceName, "audio/se", "m4a"));
			if (result.Status.Equals(ResourceStatus.FileNotFound)) return;

			// The old player is disposed, not just stopped, before a new one is taken from
			// Resolver.
			player?.Dispose();

			player = Resolver.AudioPlayer;
			player.Looping = false;
			player.Volume = volume;

			Play(result);
		}


		private void OnChangeSoundStatus(object sender, bool enabled)
		{
			if (!enabled) ActionExecutor.Execute(Stop);
		}
	}
}
