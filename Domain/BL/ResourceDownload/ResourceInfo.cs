/*
 * Stored record of one downloaded file, keyed by category path. IsNew compares versions for
 * inequality. IsAvailable is true only when UseDate lies strictly between the two bounds, so a
 * UseDate equal to either bound counts as unavailable.
 */
using System;
using Core;
using Newtonsoft.Json;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
    class ResourceInfo
    {
        [JsonProperty("SaveFileKeyName")]
        public ResourceKey SaveFileKeyName { get; }

        [JsonProperty("SavePath")]
        public string SavePath { get; }

        [JsonProperty("Version")]
        public long Version { get; set; }

        /// <summary>
        /// Defaults to the local time at construction, and SaveInfo overwrites it on every save.
        /// </summary>
        [JsonProperty("UseDate")]
        public DateTime UseDate { get; set; } = DateTime.Now;

        public ResourceInfo(ResourceKey saveFileKeyName, string savePath)
        {
            SaveFileKeyName = saveFileKeyName;
            SavePath = savePath;
        }

        public bool IsNew(long version)
        {
            return this.Version != version;
        }

        public bool IsAvailable(DateTime savePeriodStartDate, DateTime savePeriodEndDate)
        {
            return savePeriodStartDate < UseDate && UseDate < savePeriodEndDate;
        }
    }
}
