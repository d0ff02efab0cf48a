/*
 * Registers a push token for members that have an SNS id. It skips blank tokens and tokens already
 * stored in NotificationPreferences, calls the server, and stores the token locally only once the
 * server accepts it. Any exception goes to ErrorHandler instead of reaching the caller.
 */
using System.Threading.Tasks;
using Domain.BL.Error;

namespace Domain.BL.Notification.Remote
{
	public class DeviceTokenRegistrationService
	{
		public static bool NeedsRegisterToken()
		{
			return GameRegistry.Player != null
				   && GameRegistry.Player.IsMember
				   && !string.IsNullOrWhiteSpace(GameRegistry.Player.SnsId);
		}

		public async Task Register(string token)
		{
			if (!NeedsRegisterToken() || string.IsNullOrWhiteSpace(token))
			{
				return;
			}

			try
			{
				var preference = await GameRegistry.GetNotificationPreferencesAsync();
				if (preference.DeviceToken == token)
				{
					return;
				}

				var result = await new DeviceTokenRepository().Register(token);
				if (!result)
				{
					return;
				}

				// Because the token is saved only after success, a rejected token is sent again on
				// the next call.
				preference.DeviceToken = token;
				await GameRegistry.SaveNotificationPreferencesAsync(preference);
			}
			catch (System.Exception e)
			{
				ErrorHandler.Handle(e);
			}
		}
	}
}
