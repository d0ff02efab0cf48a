/*
 * Sends the saved ad id to the contents server together with the player's SNS id, device VID and
 * install date, then clears the saved id once the server reports success.
 */
#region

using System.Threading.Tasks;
using Core.Extensions;
using Core.Net;
using Domain.BL.Api;
using Domain.BL.Api.Contents;
using Domain.BL.Preference;
using Newtonsoft.Json.Linq;

#endregion

namespace Domain.BL.Ad
{
    public class AdRepository
    {
        /// <summary>
        /// Shared by all instances; loaded from preferences the first time it is needed and reused
        /// afterwards.
        /// </summary>
        public static AdProperty adProperty = null;
        public const int Success = 1;

        /// <summary>
        /// Returns without a request when the app start time is empty, the SNS id is blank, or no
        /// ad id is saved.
        /// </summary>
        public async Task Register()
        {
            if (GameRegistry.Player.AppStartTime == string.Empty)
            {
                return;
            }
            if (GameRegistry.Player.SnsId.IsNullOrWhiteSpace())
            {
                return;
            }

            var condition =
                ContentsHttpConditionFactory.Create("/nativeapp/regist_ad_id");

            if (adProperty == null)
            {
                adProperty =
                    await
                    PreferenceIO.Instance.ResolveOrNewIfNotExist<AdProperty>();
            }

            if (adProperty.Id == string.Empty)
            {
                return;
            }

            condition.Parameters.Add("sns_id", GameRegistry.Player.SnsId);
            condition.Parameters.Add("accd", adProperty.Id);
            condition.Parameters.Add("terminal_key", Resolver.Device.VID);
			// The install date is URL-encoded here before being added as a parameter.
			condition.Parameters.Add("install_date", System.Net.WebUtility.UrlEncode(GameRegistry.Player.AppStartTime));

            var json =
                await
                new HttpClientProvider(condition).Get().RequestAsStringAsync();

            // Only a "result" value of 1 clears the id, so any other result keeps it for the next
            // call to Register.
            var result = JObject.Parse(json).SelectToken("result").Value<int>();
            if (result == Success)
            {
                adProperty.Id = string.Empty;
                await adProperty.SaveAsync();
            }
        }
    }
}
