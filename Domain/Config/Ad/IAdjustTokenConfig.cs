/*
 * Configuration for Adjust measurement. It holds the names of the request parameter keys and the
 * app token. It also holds event tokens for install, tutorial clear, wake-up and purchase, and a
 * string-keyed map of AdProductInfo.
 */
using System.Collections.Generic;

using Domain.BL.Ad;

namespace Domain.Config.Ad
{
    public interface IAdjustTokenConfig
    {
        string ParameterVidKey { get; }

        string ParameterPlatformIdKey { get; }

        string ParameterContentsIdKey { get; }

        string ParameterSnsIdKey { get; }

        string ParameterTokenKey { get; }

        string AppToken { get; }

        string InstallToken { get; }

        string TutorialClearToken { get; }

        string WakeUpToken { get; }

        string PurchaseToken { get; }

        IDictionary<string, AdProductInfo> ProductTokenDictionary { get; }
    }
}
