#region

using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

#endregion

namespace Domain.BL.JsApi.Service
{
    internal class BgmSetVolumeService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var response = await Task.Factory.StartNew(() =>
                                                       {
                                                           var jtoken = JObject.Parse(json).SelectToken("volume");

                                                           if (jtoken.IsNullOrEmpty())
                                                           {
                                                               return JsApiResponse.CreateWithStatus(JsApiStatusCode
                                                                                                         .ParamError);
                                                           }
                                                           
                                                           var volume = jtoken.ToObject<float>();
                                                           BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);

                                                           return JsApiResponse.CreateSuccess();
                                                       });

            return response;
        }
    }
}
