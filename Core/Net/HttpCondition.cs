using System;
using System.Net;
using System.Net.Http.Headers;

namespace Core.Net
{
	/// <summary>
	/// HTTP通信の条件
	/// </summary>
	public class HttpCondition : IHttpCondition
	{
		public Uri Uri { get; }
		public RequestParameters Parameters { get; }

		public string UserAgent { get; set; }
		public CookieCollection Cookies { get; set; }

		public CacheControlHeaderValue CacheControlHeaderValue { get; set; }

		public RetrySetting Retry { get; set; }

		public HttpCondition(Uri uri, RequestParameters parameters = null)
		{
			Uri = uri;
			Parameters = parameters ?? new RequestParameters();
		}
	}
}
