/*
 * Builds GameHttpCondition instances for contents API paths, resolved against the contents base
 * URL.
 */
#region

using System;
using Domain.Config;

#endregion

namespace Domain.BL.Api.Contents
{
    internal static class ContentsHttpConditionFactory
    {
        /// <summary>
        /// Read once when the type initializes, so later changes to AppConfig are not seen.
        /// </summary>
        private static readonly Uri baseUri = Resolver.AppConfig.ContentsUrl;

        private static Uri BuildUri(string relativeUrl)
        {
            // Standard Uri resolution applies: a path starting with "/", such as
            // "/nativeapp/regist_ad_id", replaces the base URL's whole path.
            return new Uri(baseUri, String.Format("{0}", relativeUrl));
        }

        public static GameHttpCondition Create(string relativeUrl)
        {
            return new GameHttpCondition(BuildUri(relativeUrl));
        }
    }
}
