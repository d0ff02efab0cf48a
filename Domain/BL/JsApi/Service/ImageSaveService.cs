/*
 * Downloads the image at "image_url" with HttpClient and passes the bytes to the platform image
 * saver, answering ParamError if the URL is missing. Download failures propagate to the
 * controller, which reports Error.
 */
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Core.Extensions;

namespace Domain.BL.JsApi.Service
{
    class ImageSaveService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var imageUrlJson = JObject.Parse(json).SelectToken("image_url");

            if (imageUrlJson.IsNullOrEmpty())
            {
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
            }

            using (var httpClient = new HttpClient())
            {
                var imageBytes = await httpClient.GetByteArrayAsync($"{imageUrlJson}");
                Resolver.ImageSave.SaveImageToStrage(imageBytes);
            }

            return JsApiResponse.CreateSuccess();
        }
    }
}
