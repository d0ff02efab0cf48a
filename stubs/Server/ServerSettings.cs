// Stand-in for the game's servers: the answers the tests and the command line may change.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Configuration;

namespace Server
{
    /// <summary>
    /// What the server answers about versions, maintenance and popups (a singleton; changes apply at once).
    /// </summary>
    public class ServerSettings
    {
        /// <summary>Reported as "version" by appVersionCheck.</summary>
        public string LatestVersion { get; set; } = "1.0";

        /// <summary>1 forced, 2 optional (the app compares its version with LatestVersion).</summary>
        public int UpdateType { get; set; } = 2;

        public string BrowserVersion { get; set; } = "1.0";

        /// <summary>maintenance_check answers status 1 when on.</summary>
        public bool Maintenance { get; set; }

        /// <summary>pop_up_request's ids.</summary>
        public List<int> PopupIds { get; set; } = new List<int> { 1 };

        /// <summary>
        /// Reads the keys of the same names (PopupIds as "1,2").
        /// </summary>
        internal static ServerSettings From(IConfiguration config)
        {
            var settings = new ServerSettings();
            settings.LatestVersion = config["LatestVersion"] ?? settings.LatestVersion;
            settings.UpdateType = config.GetValue("UpdateType", settings.UpdateType);
            settings.BrowserVersion = config["BrowserVersion"] ?? settings.BrowserVersion;
            settings.Maintenance = config.GetValue("Maintenance", settings.Maintenance);
            var popupIds = config["PopupIds"];
            if (popupIds != null)
            {
                settings.PopupIds = popupIds
                    .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                    .Select(int.Parse)
                    .ToList();
            }
            return settings;
        }
    }
}
