/*
 * Stored record of the server's app-start log reply, holding an SNS id and a log flag.
 */
#region

using System.Threading.Tasks;
using Domain.Config;
using Domain.BL.Preference;
using Newtonsoft.Json;

#endregion

namespace Domain.BL.Torritia
{
	[Preference("TorritiaLog")]

    public class TorritiaLog : IPreference<TorritiaLog>
	{
		[JsonProperty("sns_id")]
		public string SnsId { get; set; }

		[JsonProperty("log_flag")]
		public string LogFlag { get; set; }

        /// <summary>
        /// Posts the app-start notification and saves the instance the server returns, not this
        /// one.
        /// </summary>
        public async Task SendAppStartNotify()
		{
			var log = await new TorritiaLogRepository().RegisterAppStartNotifyAsync();
			await log.SaveAsync();
		}
	}
}
