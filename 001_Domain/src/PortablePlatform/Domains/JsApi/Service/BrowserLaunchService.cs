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

                if (urlJson.IsNullOrEmpty())
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    Xamarin.Forms.Device.OpenUri(new System.Uri($"{urlJson}"));
                });

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
