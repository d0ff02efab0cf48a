/*
 * Fetches Torritia API results asynchronously, with each of the two methods yielding a string.
 */
using System.Threading.Tasks;

namespace Domain.BL.Api.Torritia
{
    public interface ITorritiaHttpClientResultGetter
    {
        Task<string> GetAsync();

        Task<string> GetFromSendDataAsync();
    }
}
