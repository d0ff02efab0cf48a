/*
 * Uri resolved against the Torritia base URL; by default it also gets the configured app_id as a
 * query parameter.
 */
using System;
using Core.Extensions;
using Domain.Config;

namespace Domain.BL.Torritia
{
    public class TorritiaUri : Uri
    {
        private static readonly Uri baseUri = Resolver.AppConfig.TorritiaUrl;

        public TorritiaUri(string relativeUrl, bool needAppId = true)
            : base(baseUri, relativeUrl)
        {
            // Passing false leaves out app_id, for endpoints that do not take it.
            if (needAppId)
            {
                this.AddQueryParameter("app_id", Resolver.AppConfig.AppId);
            }
        }
    }
}
