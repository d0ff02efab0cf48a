/*
 * Registers location through a new LocationRepository, ignoring the JSON input, and reports
 * success once registration completes.
 */
using System.Threading.Tasks;
using Domain.BL.Location;

namespace Domain.BL.JsApi.Service
{
    class LocationRegisterService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var repository = new LocationRepository();
            await repository.Register();

            return JsApiResponse.CreateSuccess();
        }
    }
}
