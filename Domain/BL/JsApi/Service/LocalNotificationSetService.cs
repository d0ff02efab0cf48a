/*
 * Schedules a local notification with a message and a positive integer type, either after a delay
 * or on a given date. When the user option forbids notifications it schedules nothing yet still
 * reports success, so pages need not check the setting first. Input needs "message", "type" and at
 * least one of "delay" or "date"; a missing, blank or out-of-range value answers ParamError.
 */
using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Notification.Local;
using Newtonsoft.Json.Linq;
using System.Globalization;

namespace Domain.BL.JsApi.Service
{
    class LocalNotificationSetService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                if (!GameRegistry.UserOption.IsPermitNotification)
                {
                    return JsApiResponse.CreateSuccess();
                }

                // Each token comes from its own parse of the same JSON string.
                var messageJson = JObject.Parse(json).SelectToken("message");
                var dateJson = JObject.Parse(json).SelectToken("date");
                var delayJson = JObject.Parse(json).SelectToken("delay");
                var typeJson = JObject.Parse(json).SelectToken("type");

                if ((dateJson.IsNullOrEmpty() && delayJson.IsNullOrEmpty()) || messageJson.IsNullOrEmpty() || typeJson.IsNullOrEmpty())
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                if ($"{messageJson}".IsNullOrWhiteSpace() || typeJson.Value<int>() <= 0)
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // When both delay and date are given, delay wins and date is ignored; a delay of 0
                // or -5 answers ParamError.
                if (!delayJson.IsNullOrEmpty())
                {
                    var delayValue = delayJson.Value<double>();
                    if (delayValue <= 0)
                    {
                        return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                    }
                    LocalNotificationSetter.SetFromDelay($"{messageJson}", typeJson.Value<int>(), delayValue);
                    return JsApiResponse.CreateSuccess();
                }

                if (!dateJson.IsNullOrEmpty())
                {
                    DateTime date;
                    // The date must match yyyyMMdd exactly, with no separators or time part; the
                    // fixed en-US culture keeps device settings from changing the result.
                    if (!DateTime.TryParseExact($"{dateJson}", "yyyyMMdd", new CultureInfo("en-US"), DateTimeStyles.None, out date))
                    {
                        return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                    }
                    LocalNotificationSetter.SetFromDate($"{messageJson}", typeJson.Value<int>(), date);
                    return JsApiResponse.CreateSuccess();
                }

                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
            });
        }
    }
}
