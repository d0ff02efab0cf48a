/*
 * Torritia HTTP client whose string result can come from the response body or from a redirect. The
 * RedirectParameterForResult and RedirectSendDataParameterForResult builder calls pick a strategy
 * that reads the Location header instead of the body, and RequestAsStringAsync dispatches to
 * whichever was set last.
 */
#region

using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Extensions;
using Core.Net;
using Newtonsoft.Json.Linq;

#endregion

namespace Domain.BL.Api.Torritia
{
	public class TorritiaHttpClient : HttpClientWrapper<TorritiaHttpClient>
	{
		/// <summary>
		/// Null means the base body-reading behavior; set by the two redirect builder methods.
		/// </summary>
		protected Func<CancellationToken, Task<string>> RequestAsStringAsyncDelegate = null;

		public TorritiaHttpClient(IHttpCondition condition)
			: base(condition)
		{
			
		}

		/// <summary>
		/// Adds the configured app_id parameter and returns this client for chaining.
		/// </summary>
		public TorritiaHttpClient SetAppliId()
		{
			condition.Parameters.Add("app_id", Resolver.AppConfig.AppId);
			return this;
		}

		/// <summary>
		/// Flags the request as a redirect response, then returns the Location header, which is
		/// null when the response has none.
		/// </summary>
		public async Task<Uri> RequestAsRedirectUriAsync(CancellationToken ct = default(CancellationToken))
		{
			IsRedirectResponse = true;
			var response = await ExecuteRequestAsync(ct);

			return response.Headers.Location;
		}

		/// <summary>
		/// Converts the redirect target's query string into a JSON string.
		/// </summary>
		async Task<string> RequestAsJsonStringByRedirectUrlParamAsync(CancellationToken ct = default(CancellationToken))
		{
			var uri = await RequestAsRedirectUriAsync(ct);
			return uri.ParseQueryToJson();
		}

		/// <summary>
		/// Returns the raw "send_data" query value of the redirect target, or an empty string when
		/// it is absent.
		/// </summary>
		async Task<string> RequestAsJsonStringByRedirectUrlSendDataAsync(CancellationToken ct = default(CancellationToken))
		{
			var uri = await RequestAsRedirectUriAsync(ct);
			string result;
			if (uri.ParseQuery().TryGetValue("send_data", out result))
			{
				return result;
			}
			return String.Empty;
		}

		public TorritiaHttpClient RedirectParameterForResult()
		{
			RequestAsStringAsyncDelegate = RequestAsJsonStringByRedirectUrlParamAsync;
			return this;
		}

		public TorritiaHttpClient RedirectSendDataParameterForResult()
		{
			RequestAsStringAsyncDelegate = RequestAsJsonStringByRedirectUrlSendDataAsync;
			return this;
		}

		/// <summary>
		/// With no strategy set, falls back to the base implementation.
		/// </summary>
		public override async Task<string> RequestAsStringAsync(CancellationToken ct = default(CancellationToken))
		{
			if (RequestAsStringAsyncDelegate == null) {
				return await base.RequestAsStringAsync(ct);
			} else {
				return await RequestAsStringAsyncDelegate(ct);
			}
		}

	}
}
