/*
 * Describes a fluent HTTP client: Get and Post return the implementing type itself for chaining,
 * and the request calls then return the body or the response.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Net
{
	public interface IHttpClientWrapper<T> where T : IHttpClientWrapper<T>
	{
		T Get();
		T Post();
		Task<string> RequestAsStringAsync(CancellationToken ct = default(CancellationToken));
		Task<HttpResponseMessage> RequestAsync(CancellationToken ct = default(CancellationToken));

		CookieCollection GetCookies();
	}
}
