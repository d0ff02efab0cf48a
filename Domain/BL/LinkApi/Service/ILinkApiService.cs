/*
 * Executes a Link API request given as a JSON string and returns its response asynchronously.
 */
using System.Threading.Tasks;

namespace Domain.BL.LinkApi.Service
{
    public interface ILinkApiService
    {
        Task<ILinkApiResponse> ExecuteAsync(string json);
    }
}
