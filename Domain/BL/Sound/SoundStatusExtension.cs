/*
 * Sound is playable only if the device is not silent without a headset, the app is active, no
 * movie is playing and the user permits sound.
 */
namespace Domain.BL.Sound
{
	public static class SoundStatusExtension
	{
        public static bool isPlayable(this ISoundStatus soundStatus)
		{
			if (Resolver.Device.IsSilent && !Resolver.Device.IsHeadsetPlug )return false;

			if (Resolver.AppliInfo.IsActive == false) return false;
			if (Resolver.IsMoviePlay) return false;

			return GameRegistry.UserOption.IsPermitSound;
		}
	}
}
