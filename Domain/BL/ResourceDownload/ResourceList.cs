/*
 * JSON-serialisable store for one category of records, mapping key text to ResourceInfo. It also
 * carries the preference file and folder names taken from a ResourceListSetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
    class ResourceList
    {
        [JsonProperty("SaveKeyName")]
        public string SaveKeyName { get; set; }

        [JsonProperty("FolderName")]
        public string FolderName { get; set; }

        /// <summary>
        /// Private, but JsonProperty makes Newtonsoft serialise and fill it.
        /// </summary>
        [JsonProperty("ResourceDictionary")]
        Dictionary<string, ResourceInfo> ResourceDictionary { get; set; } = new Dictionary<string, ResourceInfo>();

        public ResourceList()
        {
        }

        public void SetResourceListSetting(ResourceListSetting setting)
        {
            SaveKeyName = setting.PriferenceFileName;
            FolderName = setting.FolderName;
        }

        /// <summary>
        /// Adding a key that is already present replaces its record.
        /// </summary>
        public void Add(ResourceKey key, ResourceInfo resourceInfo)
        {
            ResourceDictionary[key.Key] = resourceInfo;
        }

        /// <summary>
        /// Returns null when the key is absent, which callers treat as nothing stored.
        /// </summary>
        public ResourceInfo Get(ResourceKey key)
        {
            ResourceInfo resourceInfo;
            if(ResourceDictionary.TryGetValue(key.Key, out resourceInfo) == true)
            {
                return resourceInfo;
            }

            return null;
        }

        /// <summary>
        /// Returns a live view, so changing the dictionary while enumerating it throws.
        /// </summary>
        public Dictionary<string, ResourceInfo>.KeyCollection GetKeyCollection()
        {
            return ResourceDictionary.Keys;
        }

        public void Remove(ResourceKey key)
        {
            ResourceDictionary.Remove(key.Key);
        }

        /// <summary>
        /// Keeps the caller's dictionary reference, so later changes on either side are shared.
        /// </summary>
        public void ReloadDictionary(Dictionary<string, ResourceInfo> dictionary)
        {
            ResourceDictionary = dictionary;
        }

        /// <summary>
        /// Deferred query: the date filter runs when enumerated, against the dictionary at that
        /// moment.
        /// </summary>
        public IEnumerable<KeyValuePair<string, ResourceInfo>> SelectAvailable(DateTime savePeriodStartDate, DateTime savePeriodEndDate)
        {
            return ResourceDictionary.Where(kv => kv.Value.IsAvailable(savePeriodStartDate, savePeriodEndDate));
        }
    }
}
