/*
 * Manages the web view's cookie store. It reads cookies for a URI and sets them either one at a
 * time or in DomainCookies groups. It can also flush and remove all cookies, and AcceptCookie
 * toggles acceptance.
 */
using Core.Net;
using System;
using System.Collections.Generic;
using System.Net;

namespace Domain.BL.Net
{
    public interface IWebViewCookieService
    {
        bool AcceptCookie { get; set; }

        IEnumerable<Cookie> GetCookies(Uri uri);

        void SetCookie(Uri uri, Cookie cookie);

        void SetCookie(DomainCookies domainCookies);

        void SetCookie(List<DomainCookies> domainCookieList);

        void Flush();

        void RemoveAllCookie();
    }
}
