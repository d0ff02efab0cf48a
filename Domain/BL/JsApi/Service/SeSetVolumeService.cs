/*
 * Sets the volume of the current sound effect from "volume", answering ParamError when it is
 * missing. Unlike the play services, no 0..1 range check is applied, so the player gets the value
 * as given.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class SeSetVolumeService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                var volumeJson = JObject.Parse(json).SelectToken("volume");
                if (volumeJson.IsNullOrEmpty())
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                var volume = volumeJson.ToObject<float>();
                SePlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
