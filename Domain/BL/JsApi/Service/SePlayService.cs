/*
 * Plays a sound effect named by "audioName", optionally changing the background music volume first
 * and playing the effect at a given volume. A missing name answers ParamError before any volume
 * changes.
 */
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Domain.BL.Sound;
using Core.Extensions;

namespace Domain.BL.JsApi.Service
{
    class SePlayService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var audioNameJson = JObject.Parse(json).SelectToken("audioName");
            if (audioNameJson.IsNullOrEmpty())
            {
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
            }

            var audioName = $"{audioNameJson}";

            // The music volume changes before the effect starts, so it stays changed even if
            // effect playback later throws.
            ChangeBgmVolumeIfNeeded(json);
            // A missing volume yields -1, outside 0..1, so the effect uses its set volume; a value
            // such as 0.5 is passed to Play and also applied to the current effect.
            var volume = JObject.Parse(json).SelectToken("volume").GetValueIfExist(-1f);

            if (volume.Between(0, 1))
            {
                await SePlayer.Instance.Play(audioName, volume);
                SePlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);
            }
            else
            {
                //設定されているボリュームで再生
                await SePlayer.Instance.Play(audioName);
            }

            return JsApiResponse.CreateSuccess();
        }

        void ChangeBgmVolumeIfNeeded(string json)
        {
            // An absent or empty "bgmVolume" leaves the music volume unchanged; no range check is
            // applied to a given value.
            var bgmVolumeJson = JObject.Parse(json).SelectToken("bgmVolume");
            if (bgmVolumeJson.IsNullOrEmpty())
            {
                return;
            }

            var bgmVolume = bgmVolumeJson.ToObject<float>();
            BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(bgmVolume);
        }
    }
}
