/*
 * Supplies the Android Adjust tokens through a single shared instance. It fills the base config's
 * get-only token properties and a table that maps each product id to its product info. Each
 * product id is the app's package name plus a numeric suffix, so AppConfig.Instance and the
 * application context must already be usable when Instance is first read.
 */
using Domain.BL.Ad;
using System.Collections.Generic;

namespace Service.Droid.Config
{
    class AdjustTokenConfig : Domain.Config.Ad.AdjustTokenConfig
    {
        public static readonly AdjustTokenConfig Instance = new AdjustTokenConfig();

        /// <summary>
        /// Get-only overrides can be assigned only here, so every value has to be set in this
        /// constructor.
        /// </summary>
        AdjustTokenConfig() : base()
        {
            // Android
            InstallToken = "YOUR_ADJUST_INSTALL_TOKEN";
            TutorialClearToken = "YOUR_ADJUST_TUTORIAL_CLEAR_TOKEN";
            WakeUpToken = "YOUR_ADJUST_WAKE_UP_TOKEN";
            PurchaseToken = "YOUR_ADJUST_PURCHASE_TOKEN";
            // Keys run from PackageName.1 to PackageName.13. Entries 1 to 6 and 7 to 13 form two
            // JPY price ladders, and both start at 130. The initializer calls Add, so a repeated
            // key would throw while the instance is being built.
            ProductTokenDictionary = new Dictionary<string, AdProductInfo>
            {
                { $"{AppConfig.Instance.PackageName}.1", new AdProductInfo("", 130, "JPY") },
                { $"{AppConfig.Instance.PackageName}.2", new AdProductInfo("", 648, "JPY") },
                { $"{AppConfig.Instance.PackageName}.3", new AdProductInfo("", 1166, "JPY") },
                { $"{AppConfig.Instance.PackageName}.4", new AdProductInfo("", 2592, "JPY") },
                { $"{AppConfig.Instance.PackageName}.5", new AdProductInfo("", 4104, "JPY") },
                { $"{AppConfig.Instance.PackageName}.6", new AdProductInfo("", 6372, "JPY") },

                { $"{AppConfig.Instance.PackageName}.7", new AdProductInfo("", 130, "JPY") },
                { $"{AppConfig.Instance.PackageName}.8", new AdProductInfo("", 518, "JPY") },
                { $"{AppConfig.Instance.PackageName}.9", new AdProductInfo("", 778, "JPY") },
                { $"{AppConfig.Instance.PackageName}.10", new AdProductInfo("", 1512, "JPY") },
                { $"{AppConfig.Instance.PackageName}.11", new AdProductInfo("", 2376, "JPY") },
                { $"{AppConfig.Instance.PackageName}.12", new AdProductInfo("", 4644, "JPY") },
                { $"{AppConfig.Instance.PackageName}.13", new AdProductInfo("", 9504, "JPY") }
            };
        }

        public override string InstallToken { get; }

        public override string TutorialClearToken { get; }

        public override string WakeUpToken { get; }

        public override string PurchaseToken { get; }

        public override IDictionary<string, AdProductInfo> ProductTokenDictionary { get; }
    }
}
