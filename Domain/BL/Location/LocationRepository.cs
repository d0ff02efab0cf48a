/*
 * Reports the device's local time, locale and country code to the server in one GET to
 * nativeapp/register_location, with the contents cookie attached; the reply is awaited but not
 * read.
 */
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
			var condition = ContentsHttpConditionFactory.Create("nativeapp/register_location");

			condition.SetContentsCookie();
			Resolver.Logging.Debug("Location", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")));
			// en-US culture keeps the digits and separators fixed before URL encoding.
			// DateTime.Now is read again here, so the value can differ slightly from the logged
			// one.
			condition.Parameters.Add("device_time", WebUtility.UrlEncode(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US"))));
			condition.Parameters.Add("locale", Resolver.Device.Locale);
			condition.Parameters.Add("country_code", Resolver.Device.CountryCode);

			var client = new HttpClientProvider(condition);
			await client.Get().RequestAsync();
		}
	}
}
