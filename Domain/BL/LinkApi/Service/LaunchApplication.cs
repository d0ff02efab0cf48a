/*
 * Link API service that ignores its url argument and returns a Success response built inside a
 * started task.
 */
using System.Threading.Tasks;

namespace Domain.BL.LinkApi.Service
{
	/// <summary>
	/// Application起動
	/// </summary>
	internal class LaunchApplication : ILinkApiService
	{
		public async Task<ILinkApiResponse> ExecuteAsync(string url)
		{
			return await Task.Factory.StartNew(() => new LinkApiResponse
			{
				Status = LinkApiStatusCode.Success
			});
		}
	}
}
