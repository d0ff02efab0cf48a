/*
 * Sends the token and the player's SNS id to nativeapp/set_device_token, and returns true only
 * when the JSON reply's result field is 1. A blank token or SNS id returns false without a
 * request.
 */
using System.Threading.Tasks;
using Core.Net;
using Domain.BL.Api;
using Domain.BL.Api.Contents;
using Newtonsoft.Json.Linq;

namespace Domain.BL.Notification.Remote
{
	public class DeviceTokenRepository
	{
		public async Task<bool> Register(string token)
		{
			if (string.IsNullOrWhiteSpace(token) || string.IsNullOrWhiteSpace(GameRegistry.Player.SnsId))
			{
				return false;
			}

			var setting = ContentsHttpConditionFactory.Create("nativeapp/set_device_token");

			setting.Parameters.Add("device_token_id", token);
			setting.Parameters.Add("sns_id", GameRegistry.Player.SnsId);

			var client = new HttpClientProvider(setting);
			var resultJson = await client.Get().RequestAsStringAsync();
			var status = JObject.Parse(resultJson)["result"];

			// If result is missing or not numeric, this cast throws.
			return (int)status == 1;
		}
	}
}
