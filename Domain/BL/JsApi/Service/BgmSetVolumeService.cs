/*
 * JS API handler that sets the volume of the BGM track currently playing from the request's
 * "volume" value.
 */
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
            // Parsing and the player call run inside a task started by Task.Factory.StartNew;
            // exceptions surface when it is awaited.
            return await Task.Factory.StartNew(() =>
                                                       {
                                                           var volumeJson = JObject.Parse(json).SelectToken("volume");

                                                           // A missing or empty "volume" returns a parameter
                                                           // error and leaves the volume unchanged.
                                                           if (volumeJson.IsNullOrEmpty())
                                                           {
                                                               return JsApiResponse.CreateWithStatus(JsApiStatusCode
                                                                                                         .ParamError);
                                                           }
                                                           
                                                           // Throws if the value cannot be converted to a
                                                           // float.
                                                           var volume = volumeJson.ToObject<float>();
                                                           BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);

                                                           return JsApiResponse.CreateSuccess();
                                                       });
        }
    }
}
