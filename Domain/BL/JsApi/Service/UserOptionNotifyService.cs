/*
 * Returns a success response whose contents hold the current user option object, which the
 * callback script serializes for the page when a callback name is given.
 */
using System.Threading.Tasks;

namespace Domain.BL.JsApi.Service
{
    class UserOptionNotifyService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                var response = JsApiResponse.CreateSuccess();
                response.Contents.Add(GameRegistry.UserOption);
                return response;
            });
        }
    }
}
