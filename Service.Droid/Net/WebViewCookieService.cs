using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using Android.Webkit;

using Core.Net;
using Domain.BL.Net;

namespace Service.Droid.Net
{
    /// <summary>
    /// WebViewのクッキー (CookieManager) の操作
    /// </summary>
    public class WebViewCookieService : IWebViewCookieService
    {
        private static CookieManager Manager => CookieManager.Instance;

        public bool AcceptCookie
        {
            get { return Manager.AcceptCookie(); }
            set { Manager.SetAcceptCookie(value); }
        }

        public IEnumerable<Cookie> GetCookies(Uri uri)
        {
            var header = Manager.GetCookie(uri.AbsoluteUri) ?? string.Empty;
            return header.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                         .Select(pair => pair.Split(new[] { '=' }, 2))
                         .Where(pair => pair.Length == 2)
                         .Select(pair => new Cookie(pair[0].Trim(), pair[1].Trim(), "/", uri.Host))
                         .ToList();
        }

        public void SetCookie(Uri uri, Cookie cookie)
        {
            var path = string.IsNullOrEmpty(cookie.Path) ? "/" : cookie.Path;
            Manager.SetCookie(uri.AbsoluteUri, $"{cookie.Name}={cookie.Value}; path={path}");
        }

        public void SetCookie(DomainCookies domainCookies)
        {
            foreach (Cookie cookie in domainCookies.Cookies)
            {
                this.SetCookie(domainCookies.Uri, cookie);
            }
        }

        public void SetCookie(List<DomainCookies> domainCookieList)
        {
            domainCookieList.ForEach(this.SetCookie);
        }

        public void Flush()
        {
            Manager.Flush();
        }

        public void RemoveAllCookie()
        {
            Manager.RemoveAllCookie();
        }
    }
}
