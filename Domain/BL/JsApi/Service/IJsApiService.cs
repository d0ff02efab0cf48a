/*
 * Executes a JS API request given as a JSON string and returns its response asynchronously.
 */
using System.Threading.Tasks;

namespace Domain.BL.JsApi.Service
{
    public interface IJsApiService
    {
        Task<IJsApiResponse> ExecuteAsync(string json);
    }
}
