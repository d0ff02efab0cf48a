/*
 * Splits a link URL into a service key and a parameter, creates the service type mapped to that
 * key and returns its response. Any exception, an unknown key included, becomes an error response,
 * and the latest result is also kept in the response property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.LinkApi.Service;
using Xamarin.Forms;
using Core.EnumClass;

namespace Domain.BL.LinkApi
{
	public class LinkApiController
	{
		/// <summary>
		/// Keys compare case-insensitively under the current culture, so a differently cased key
		/// still finds its service.
		/// </summary>
		private static readonly Dictionary<string, Type> serviceMap = new Dictionary<string, Type>(StringComparer.CurrentCultureIgnoreCase) {
			{LinkApiType.BrowserStart.GetName(), typeof (LinkBrowserLaunchService)},
			{LinkApiType.AppliStart.GetName(), typeof (LinkUrlSchemeLaunchService)},
			{LinkApiType.SavaImage.GetName(), typeof (Service.SaveImage)}
		};

		private readonly string serviceKey;
		private readonly string parameter;

		public ILinkApiResponse response { get; private set; }

		public LinkApiController(Uri url)
		{
			// Example: "link:app_control@key=value" gives serviceKey "key" and parameter "value".
			var rawUrl = url.ToString().Replace ("link:app_control@", "");
			serviceKey = rawUrl.Split ("=").First ();
			parameter = rawUrl.Replace (serviceKey + "=", "");
		}

		public async Task<ILinkApiResponse> ExecuteAsync()
		{
			try
			{
				// An unknown key throws KeyNotFoundException from the indexer, and the catch below
				// turns it into an error response.
				var service = Activator.CreateInstance (serviceMap [serviceKey]) as ILinkApiService;

				if (service == null)
				{
					throw new InvalidOperationException (string.Format("Api service is not found! Api=[{0}]", serviceMap[serviceKey].Name));
				}

				response = await service.ExecuteAsync(parameter);

				//pre: サービスの戻り値はnullを許容しない
				if(response.Status == null) 
					response.Status = LinkApiStatusCode.Success;
				
			}catch(Exception e)
			{
				response = new LinkApiErrorResponse (e);
			}

			return response;
		}
	}
}
