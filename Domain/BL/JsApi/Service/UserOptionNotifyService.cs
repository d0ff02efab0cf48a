using System.Threading.Tasks;

namespace Domain.BL.JsApi.Service
{
    class UserOptionNotifyService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var response = await Task.Factory.StartNew(() =>
            {
                var response1 = JsApiResponse.CreateSuccess();
                response1.Contents.Add(GameRegistry.UserOption);
                return response1;
            });

            return response;
        }
    }
}
