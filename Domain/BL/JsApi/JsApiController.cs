/*
 * Dispatches one native API request encoded in a URL to a service class and keeps its response for
 * script building. The constructor reads the service key, JSON parameters and callback name either
 * from a JSON "nativeapp" query value or from the URL host, first path segment and
 * "params"/"callback" query values. ExecuteAsync looks the key up in a case-insensitive map,
 * creates a fresh service instance, runs it and stores the response, turning any exception into an
 * error response. BuildResponseScript must run after ExecuteAsync, because it hands the stored
 * response to the script builder.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.JsApi.Service;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi
{
    /// <summary>
    /// JsApi実行クラス
    /// </summary>
    public class JsApiController
    {
        readonly string serviceKey;
        readonly Uri url;
        readonly string jsonParameter;
        readonly string callbackFunctionName;

        /// <summary>
        /// Null until ExecuteAsync completes.
        /// </summary>
        public IJsApiResponse response { get; private set; }

        public JsApiController(Uri url)
        {
            this.url = url;
            var query = url.ParseQuery();
            var responseBuildInfo = query.ContainsKey("nativeapp") ?
                BuildByJson(query["nativeapp"]) :
                BuildByUrl(url.Host, url.Segments.Length > 1 ? url.Segments[1] : string.Empty, query);

            serviceKey = responseBuildInfo.Item1.Trim();
            jsonParameter = responseBuildInfo.Item2?.Trim() ?? string.Empty;
            // Stays null when no callback is given; the script builder turns null into empty.
            callbackFunctionName = responseBuildInfo.Item3?.Trim();
        }

        /// <summary>
        /// Urlからサービス情報を生成
        /// </summary>
        /// <returns>The by URL.</returns>
        Tuple<string, string, string> BuildByUrl(string control, string action, Dictionary<string, string> query)
        {
            // Removing "/" strips the trailing slash a path segment keeps, such as "Play/".
            var serviceKey = $"{control}{action}".Replace("/", "");

            var parameter = default(string);
            query.TryGetValue("params", out parameter);

            var callback = default(string);
            query.TryGetValue("callback", out callback);

            return new Tuple<string, string, string>(serviceKey, parameter, callback);
        }

        /// <summary>
        /// Jsonからサービス情報を生成
        /// </summary>
        /// <returns>The by json.</returns>
        /// <param name="json">Json.</param>
        Tuple<string, string, string> BuildByJson(string json)
        {
            var jsonObject = JObject.Parse(json);
            // Both "control" and "action" must be present; for a missing one the indexer returns
            // null and ToString throws inside the constructor.
            var serviceKey = jsonObject["control"].ToString() + jsonObject["action"].ToString();
            var param = jsonObject["params"]?.ToString();
            // JSON requests never carry a callback name, so the success script passes only the
            // URL.
            var callback = string.Empty;

            return new Tuple<string, string, string>(serviceKey, param, callback);
        }

        public async Task<IJsApiResponse> ExecuteAsync()
        {
            try
            {
                // An unknown key makes the dictionary indexer throw KeyNotFoundException, which
                // the catch below turns into an Error response.
                var service = Activator.CreateInstance(serviceMap[serviceKey]) as IJsApiService;
                if (service == null) throw new InvalidOperationException($"Api service is not found! Api=[{serviceMap[serviceKey].Name}]");

                response = await service.ExecuteAsync(jsonParameter);

                // Services that leave Status unset count as success.
                if (!response.Status.HasValue)
                {
                    response.Status = JsApiStatusCode.Success;
                }
            }
            catch (Exception e)
            {
                // This overload always uses status Error, so a thrown JsApiException's own Status
                // is not carried over here; its message still is.
                response = new JsApiErrorResponse(e, JsApiStatusCode.Error);
            }
            return response;
        }

        public string BuildResponseScript()
        {
            return new JsApiCallbackScriptBuilder(url, response, callbackFunctionName).Build();
        }

        /// <summary>
        /// serviceキーとクラスのマッピング
        /// </summary>
        static readonly Dictionary<string, Type> serviceMap = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            {"ProductItemLoadDetails", typeof(ProductLoadService)},
            {"FooterOrder", typeof(FooterService)},
            {"BgmPlay", typeof(BgmPlayService)},
            {"BgmStop", typeof(BgmStopService)},
            {"BgmSetVolume", typeof(BgmSetVolumeService)},
            {"SePlay", typeof(SePlayService)},
            {"SeStop", typeof(SeStopService)},
            {"SeSetVolume", typeof(SeSetVolumeService)},
            {"ResourceDownload", typeof(ResourceDownloadService)},
            {"BrowserLaunch", typeof(BrowserLaunchService)},
            {"ImageSave", typeof(ImageSaveService)},
            {"MoviePlay", typeof(MoviePlayService)},
            {"CacheClear", typeof(CacheClearService)},
            {"LocalNotificationSet", typeof(LocalNotificationSetService)},
            {"LocalNotificationCancel", typeof(LocalNotificationCancelService)},
            {"UserOptionNotify", typeof(UserOptionNotifyService)},
            {"NotificationSettingChange", typeof(NotificationSettingChangeService)},
            {"LocationRegister", typeof(LocationRegisterService)},
            {"SupportOpen", typeof(SupportOpenService)}
        };
    }
}
