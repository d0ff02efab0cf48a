using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Domain.BL.LinkApi.Service
{
	/// <summary>
	/// URLscheme起動
	/// </summary>
	public class LinkUrlSchemeLaunchService : ILinkApiService
	{
		public async Task<ILinkApiResponse> ExecuteAsync(string url)
		{
			return await Task.Factory.StartNew(() =>
			{
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
				{
					Xamarin.Forms.Device.OpenUri(new Uri(url));
				});

				return new LinkApiResponse
				{
					Status = LinkApiStatusCode.Success
				};
			});
		}
	}
}
