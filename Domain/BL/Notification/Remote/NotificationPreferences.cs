/*
 * Notification settings saved as JSON in the NotificationPreferences file, holding the last
 * registered token; remote notifications default to enabled.
 */
using Domain.BL.Preference;
using Newtonsoft.Json;

namespace Domain.BL.Notification.Remote
{
	[Preference("NotificationPreferences")]
	public class NotificationPreferences : IPreference<NotificationPreferences>
	{
		[JsonProperty("DeviceToken")]
		public string DeviceToken { get; set; }

		[JsonProperty("EnabledRemote")]
		public bool EnabledRemote { get; set; } = true;
	}
}
