/*
 * Stops sound effect playback on a thread-pool task and reports success, ignoring the JSON input.
 */
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Domain.BL.Sound;

namespace Domain.BL.JsApi.Service
{
    class SeStopService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                SePlayer.Instance.Stop();

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
