using System;
using System.Net;

namespace Core.Net
{
	/// <summary>
	/// ドメイン単位のクッキー (WebViewのクッキーストアに渡す)
	/// </summary>
	public class DomainCookies
	{
		public Uri Uri { get; }

		public CookieCollection Cookies { get; } = new CookieCollection();

		public DomainCookies(Uri uri)
		{
			Uri = uri;
		}

		public void Add(Cookie cookie)
		{
			Cookies.Add(cookie);
		}
	}
}
