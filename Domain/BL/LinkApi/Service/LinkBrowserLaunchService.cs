/*
 * Parses the parameter into a Uri, queues Device.OpenUri on the main thread and returns Success
 * without waiting for the open. A malformed string throws inside the task.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Domain.BL.LinkApi.Service
{
	/// <summary>
	/// 外部ブラウザ起動
	/// </summary>
	public class LinkBrowserLaunchService : ILinkApiService
	{
		public async Task<ILinkApiResponse> ExecuteAsync(string url)
		{
			return await Task.Factory.StartNew(() =>
			{
				var uri = new Uri(url);
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
				{
					Xamarin.Forms.Device.OpenUri(uri);
				});

				return new LinkApiResponse
				{
					Status = LinkApiStatusCode.Success
				};
			});
		}
	}
}
