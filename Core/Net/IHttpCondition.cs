/*
 * Describes the settings that shape one HTTP request, from target and parameters to headers,
 * cookies and retry behaviour.
 */
using System;
using System.Net;
using System.Net.Http.Headers;

namespace Core.Net
{
	public interface IHttpCondition
	{
		Uri Uri { get; }
		RequestParameters Parameters { get; }

		string UserAgent { get; set; }
		CookieCollection Cookies { get; set; }//comunicate with cookie

		CacheControlHeaderValue CacheControlHeaderValue { get; }

		RetrySetting Retry { get; set; }
	}
}
