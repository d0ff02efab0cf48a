/*
 * Cancels the local notification of a given integer "type" on a thread-pool task, answering
 * ParamError when the type is missing, empty or not above zero.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Newtonsoft.Json.Linq;
using static Domain.Resolver;

namespace Domain.BL.JsApi.Service
{
    class LocalNotificationCancelService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                var typeJson = JObject.Parse(json).SelectToken("type");
                if (typeJson.IsNullOrEmpty())
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // A non-numeric type makes Value<int> throw, which the controller reports as Error
                // rather than ParamError.
                if (typeJson.Value<int>() <= 0)
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                LocalNotification.Cancel(typeJson.Value<int>());
                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
