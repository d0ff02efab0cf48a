using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Net
{
	/// <summary>
	/// HttpClientのラッパー (条件に従って送信し、レスポンスのクッキーを保持する)
	/// </summary>
	public abstract class HttpClientWrapper<T> : IHttpClientWrapper<T> where T : HttpClientWrapper<T>
	{
		protected readonly IHttpCondition condition;

		private HttpMethod method = HttpMethod.Get;

		/// <summary>
		/// レスポンスのクッキー
		/// </summary>
		private readonly CookieContainer responseCookies = new CookieContainer();

		/// <summary>
		/// trueならリダイレクトを辿らず、302のレスポンスそのものを返す
		/// </summary>
		protected bool IsRedirectResponse { get; set; }

		protected HttpClientWrapper(IHttpCondition condition)
		{
			this.condition = condition;
		}

		public T Get()
		{
			method = HttpMethod.Get;
			return (T)this;
		}

		public T Post()
		{
			method = HttpMethod.Post;
			return (T)this;
		}

		public virtual async Task<string> RequestAsStringAsync(CancellationToken ct = default(CancellationToken))
		{
			using (var response = await ExecuteRequestAsync(ct))
			{
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync();
			}
		}

		public async Task<HttpResponseMessage> RequestAsync(CancellationToken ct = default(CancellationToken))
		{
			return await ExecuteRequestAsync(ct);
		}

		public CookieCollection GetCookies()
		{
			return responseCookies.GetCookies(condition.Uri);
		}

		protected async Task<HttpResponseMessage> ExecuteRequestAsync(CancellationToken ct)
		{
			var retryCount = condition.Retry?.MaxRetryCount ?? 0;
			for (var i = 0; ; i++)
			{
				try
				{
					return await SendAsync(ct);
				}
				catch (HttpRequestException) when (i < retryCount)
				{
				}
			}
		}

		private async Task<HttpResponseMessage> SendAsync(CancellationToken ct)
		{
			var handler = new HttpClientHandler { UseCookies = false, AllowAutoRedirect = !IsRedirectResponse };
			using (var client = new HttpClient(handler))
			using (var request = BuildRequest())
			{
				var response = await client.SendAsync(request, ct);
				if (response.Headers.TryGetValues("Set-Cookie", out var setCookies))
				{
					foreach (var setCookie in setCookies)
					{
						responseCookies.SetCookies(condition.Uri, setCookie);
					}
				}
				return response;
			}
		}

		private HttpRequestMessage BuildRequest()
		{
			var query = string.Join("&", condition.Parameters.Select(p => p.Key + "=" + p.Value));
			HttpRequestMessage request;
			if (method == HttpMethod.Post)
			{
				request = new HttpRequestMessage(method, condition.Uri) { Content = new FormUrlEncodedContent(condition.Parameters) };
			}
			else
			{
				var separator = condition.Uri.Query.Length > 0 ? "&" : "?";
				request = new HttpRequestMessage(method, query.Length > 0 ? new Uri(condition.Uri.AbsoluteUri + separator + query) : condition.Uri);
			}

			if (!string.IsNullOrEmpty(condition.UserAgent))
			{
				request.Headers.TryAddWithoutValidation("User-Agent", condition.UserAgent);
			}
			if (condition.Cookies != null && condition.Cookies.Count > 0)
			{
				request.Headers.TryAddWithoutValidation("Cookie", string.Join("; ", condition.Cookies.OfType<Cookie>().Select(c => c.Name + "=" + c.Value)));
			}
			request.Headers.CacheControl = condition.CacheControlHeaderValue;
			return request;
		}
	}
}
