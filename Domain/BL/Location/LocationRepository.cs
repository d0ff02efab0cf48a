using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Core.Extensions;
using Core.Net;
using Domain.BL.Api;
using Domain.BL.Api.Contents;

namespace Domain.BL.Location
{
	internal class LocationRepository
	{
		public async Task Register()
		{
			var setting = ContentsHttpConditionFactory.Create("nativeapp/register_location");

			setting.SetContentsCookie();
			Resolver.Logging.Debug("Location", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")));
			setting.Parameters.Add("device_time", WebUtility.UrlEncode(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US"))));
			setting.Parameters.Add("locale", Resolver.Device.Locale);
			setting.Parameters.Add("country_code", Resolver.Device.CountryCode);

			var client = new HttpClientProvider(setting);
			await client.Get().RequestAsync();
		}
	}
}
