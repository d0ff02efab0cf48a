/*
 * Fades a sound player out by lowering its volume by 0.01 every 25 milliseconds, starting from its
 * CurrentVolume, and stops the player at zero. IsFadingOut blocks overlapping fades and ends the
 * loop. BgmPlayer reads it to skip resuming and clears it when it plays a new track.
 */
using System.Threading;

namespace Domain.BL.Sound
{
    public class VolumeController 
    {
        private readonly float MaxRate = 1.0f;
        private readonly float MinimumRate = 0.0f;
        private readonly float ChangeVolumeRate = 0.01f;

        private float currentVolume;

        public bool IsFadingOut { get; set; }

        public async void FadeOut(SoundPlayerBase player, CancellationToken ct = default(CancellationToken))
        {
            if (player == null) return;
            // A fade already in progress is left to run; a second call returns at once.
            if (IsFadingOut) return;

            IsFadingOut = true;
            currentVolume = player.CurrentVolume;

            try
            {
                while (IsFadingOut){
                    await System.Threading.Tasks.Task.Delay(25);
                    await System.Threading.Tasks.Task.Run(() => UpdateVolume(player, -ChangeVolumeRate), ct);
                }
            }
            catch (System.OperationCanceledException)
            {
                // キャンセルされたらフェードアウトを終える
                IsFadingOut = false;
            }

        }

		/// <summary>
		/// Updates the volume.
		/// </summary>
		/// <param name="change">rate change.</param>
		private void UpdateVolume(SoundPlayerBase player, float change)
		{
			if (player == null) return;
			// Starting from 1.0, about 100 steps reach zero, roughly 2.5 seconds plus scheduling
			// delay.
			var rate = currentVolume + change;
			if (rate <= MinimumRate)
			{
                rate = MinimumRate;
                // The player is stopped only if the fade is still active, so a fade already
                // cleared by a new Play does not stop the new track.
                if (IsFadingOut) player?.Stop();
				IsFadingOut = false;
				return;
			}
			// Reaching the top of the range also stops the player and ends the fade.
			if (rate >= MaxRate){
				rate = MaxRate;
                player?.Stop();
				IsFadingOut = false;
				return;
			}

            if(player == null){
				IsFadingOut = false;
                return;
            }

            player.ChangeCurrentPlayingTuneVolume(rate);

			currentVolume = rate;
		}
    }
}
