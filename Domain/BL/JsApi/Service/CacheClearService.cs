/*
 * Answers with a success-status CacheClearResponce and ignores the JSON input; this method itself
 * clears nothing.
 */
using System.Threading.Tasks;
using Domain.BL.Cache;

namespace Domain.BL.JsApi.Service
{
    class CacheClearService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                return new CacheClearResponce() { Status = JsApiStatusCode.Success };
            });
        }
    }
}
