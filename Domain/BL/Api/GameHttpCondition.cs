/*
 * HTTP request settings for game servers. The constructor sets the player's user agent and, once
 * settings exist, the login-session cookie. SetContentsCookie copies the web view's cookies for
 * this request's URI.
 */
#region

using System;
using Core.Net;

#endregion

namespace Domain.BL.Api
{
    public class GameHttpCondition : HttpCondition
    {
        public GameHttpCondition(Uri uri, RequestParameters parameters = null)
        : base(uri, parameters)
        {
            this.UserAgent = GameRegistry.Player.GetUserAgent();

            // Before GameRegistry.Setting is available, requests are built without the login
            // cookie.
            if (GameRegistry.Setting != null) {
                if (Cookies == null) {
                    Cookies = new System.Net.CookieCollection();
                }
                AddCookie(new System.Net.Cookie(AppSettings.TorritiaLoginKey, GameRegistry.Setting.TorritiaLoginId));
            }
        }

        /// <summary>
        /// Adds the web view cookies to any cookies already set, such as the login cookie, and
        /// creates the collection first if it is null.
        /// </summary>
        public void SetContentsCookie()
        {
            var cookies = Resolver.WebViewCookieService.GetCookies(this.Uri);
            if (this.Cookies == null) {
                this.Cookies = new System.Net.CookieCollection();	
            }

            foreach (var cookie in cookies) {
                AddCookie(cookie);
            }
        }

        private void AddCookie(System.Net.Cookie cookie) {
            this.Cookies.Add(cookie);
        }
    }
}
