/*
 * Posts the app-start notification, with app_id, to the Torritia "appStartingNotify" endpoint.
 */
using System.Threading.Tasks;
using Domain.BL.Api.Torritia;
using Newtonsoft.Json;

namespace Domain.BL.Torritia
{
	public class TorritiaLogRepository
	{
		public TorritiaLogRepository()
		{
		}

        public async Task<TorritiaLog> RegisterAppStartNotifyAsync()
		{
			var json =
				await
				new TorritiaHttpClient(TorritiaHttpConditionFactory.Create("appStartingNotify"))
					.Post()
					.SetAppliId()
					.RequestAsStringAsync();
			// The response body is deserialized directly, without a status check.
			return JsonConvert.DeserializeObject<TorritiaLog>(json);
		}
	}
}
