/*
 * Builds GameHttpCondition instances for Torritia endpoints under the configured request path.
 */
using System;
using Domain.Config;

namespace Domain.BL.Api.Torritia
{
	static class TorritiaHttpConditionFactory
	{
	    /// <summary>
	    /// Both values are read once when the type initializes.
	    /// </summary>
	    private static readonly Uri baseUri = Resolver.AppConfig.TorritiaUrl;
	    private static readonly string requestBasePath = Resolver.AppConfig.TorritiaWebRequestPath;

	    private static Uri BuildUri(string relativeUrl)
		{
			// Joins path and endpoint with "/", for example "{path}/appVersionCheck", then
			// resolves the result against the Torritia base URL by standard Uri rules.
			return new Uri(baseUri, String.Format("{0}/{1}", requestBasePath, relativeUrl));
		}

		public static GameHttpCondition Create(string relativeUrl)
		{
			return new GameHttpCondition(BuildUri (relativeUrl));
		}

	}
}
