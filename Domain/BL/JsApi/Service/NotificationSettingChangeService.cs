/*
 * Stores the "enable" flag as the user's notification permission, which
 * LocalNotificationSetService checks before scheduling; a missing flag answers ParamError.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class NotificationSettingChangeService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                var enableJson = JObject.Parse(json).SelectToken("enable");
                if (enableJson.IsNullOrEmpty())
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // Value<bool> throws for a value that cannot convert to a boolean, and the
                // controller then reports Error.
                GameRegistry.UserOption.IsPermitNotification = enableJson.Value<bool>();

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
