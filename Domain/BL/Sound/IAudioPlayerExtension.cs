using System;
namespace Domain.BL.Sound
{
	public static class IAudioPlayerExtension
	{
		/// <summary>
		/// Matches the EventHandler shape so it can be subscribed directly; looping players are
		/// never disposed here.
		/// </summary>
		public static void OnFinish(this IAudioPlayer player, object sender, EventArgs e)
		{
			if (player.Looping) return;

			player.Dispose();

			Resolver.Logging.Debug("AudioPlayer","resources have been released");
		}
	}
}
