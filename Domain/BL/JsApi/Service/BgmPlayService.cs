/*
 * Plays a background tune named by "audioName", answering ParamError when the name is missing or
 * empty.
 */
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Domain.BL.Sound;
using Core.Extensions;

namespace Domain.BL.JsApi.Service
{
    class BgmPlayService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var audioNameJson = JObject.Parse(json).SelectToken("audioName");
            if (audioNameJson.IsNullOrEmpty())
            {
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
            }

            var audioName = $"{audioNameJson}";
            // A missing volume yields -1, which falls outside 0..1, so the tune plays at its set
            // volume; a value such as 0.5 is passed to Play and also applied to the current tune.
            var volume = JObject.Parse(json).SelectToken("volume").GetValueIfExist(-1f);

            if (volume.Between(0, 1))
            {
                await BgmPlayer.Instance.Play(audioName, volume);
                BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);
            }
            else
            {
                await BgmPlayer.Instance.Play(audioName);
            }

            return JsApiResponse.CreateSuccess();
        }
    }
}
