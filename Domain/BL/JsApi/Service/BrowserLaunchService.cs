/*
 * Opens the URL given as "linkUrl" through Xamarin.Forms, answering ParamError when the value is
 * missing or is not an absolute URI.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Domain.BL.JsApi.Service
{
    class BrowserLaunchService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                var urlJson = JObject.Parse(json).SelectToken("linkUrl");

                System.Uri uri;
                if (urlJson.IsNullOrEmpty() || !System.Uri.TryCreate($"{urlJson}", System.UriKind.Absolute, out uri))
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // OpenUri is posted to the main thread because this code runs on a thread-pool
                // task; success is returned without waiting for it to run.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    Xamarin.Forms.Device.OpenUri(uri);
                });

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
