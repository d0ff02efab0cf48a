/*
 * Answers with a success-status SupportOpenResponce and ignores the JSON input; this method itself
 * opens nothing.
 */
using System.Threading.Tasks;
using Domain.BL.Support;

namespace Domain.BL.JsApi.Service
{
    class SupportOpenService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                return new SupportOpenResponce() { Status = JsApiStatusCode.Success };
            });
        }
    }
}
