/*
 * Server response describing the latest app version, how urgently to update, and a browser
 * version; the version fields go through custom converters.
 */
#region

using System;
using Core.Json;
using Newtonsoft.Json;

#endregion

namespace Domain.BL.AppliVersion
{
    public class UpdateInfo
    {
        [JsonProperty("version")]
        [JsonConverter(typeof (VersionJsonConverter))]
        public Version LatestVersion { get; set; }

        /// <summary>
        /// Unknown or non-numeric values become NoUpdate through VersionUpdateModeJsonConverter.
        /// </summary>
        [JsonConverter(typeof (VersionUpdateModeJsonConverter))]
        [JsonProperty("update_type")]
        public VersionUpdateMode Mode { get; set; }

        [JsonProperty("browser_version")]
        [JsonConverter(typeof (VersionJsonConverter))]
        public Version BrowserVersion { get; set; }
    }
}
