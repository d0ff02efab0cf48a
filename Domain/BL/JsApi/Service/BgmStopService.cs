/*
 * Stops background music on a thread-pool task, fading out when "fadeOut" is true and stopping at
 * once otherwise.
 */
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Domain.BL.Sound;

namespace Domain.BL.JsApi.Service
{
    class BgmStopService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                try
                {
                    // If parsing or reading "fadeOut" throws, as when it is missing, the catch
                    // still fades the music out before rethrowing, so playback stops while the
                    // controller reports Error.
                    if (JObject.Parse(json).SelectToken("fadeOut").ToObject<bool>())
                    {
                        BgmPlayer.Instance.FadeOutStop();
                    }
                    else
                    {
                        BgmPlayer.Instance.Stop();
                    }
                }
                catch (System.Exception)
                {
                    BgmPlayer.Instance.FadeOutStop();
                    throw;
                }

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
