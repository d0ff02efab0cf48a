/*
 * Static cache of ResourceList objects, one per category, for the two fixed categories "bgm" and
 * "se". A lookup uses the key's CategoryKey to find the list. On a miss it loads the list from
 * ResourceLisPreferenceIO, or creates an empty one named from the matching setting, and caches it.
 * GetResourcePreferences fills in every category not yet loaded and returns the whole cache.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core;
using Newtonsoft.Json;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
    static class ResourceListRepository
    {
        /// <summary>
        /// FolderName must equal a key's CategoryKey, that is, the last directory of the download
        /// path.
        /// </summary>
        static List<ResourceListSetting> resourceSettingList = new List<ResourceListSetting>
        {
            new ResourceListSetting("BgmResourceList", "bgm"),
            new ResourceListSetting("SeResourceList", "se"),
        };
        static Dictionary<string, ResourceList> ResourcePreferences { get; set; } = new Dictionary<string, ResourceList>();

        public static async Task Add(ResourceKey key, ResourceInfo value)
        {
            var resourceList = await GetResourceListAsync(key);
            resourceList?.Add(key, value);
        }

        public static async Task<ResourceInfo> GetResourceInfo(ResourceKey key)
        {
            var resourceList = await GetResourceListAsync(key);
            return resourceList?.Get(key);
        }

        static async Task<ResourceList> GetResourceListAsync(ResourceKey key)
        {
            ResourceList resourceList;
            if (ResourcePreferences.TryGetValue(key.CategoryKey, out resourceList) == true)
            {
                return resourceList;
            }

            // An unknown category throws from ResolveAsync, so nothing is cached for it.
            resourceList = await ResolveAsync(key);
            ResourcePreferences[key.CategoryKey] = resourceList;
            return resourceList;
        }

        static async Task<ResourceList> ResolveAsync(ResourceKey key)
        {
            foreach (var setting in resourceSettingList)
            {
                if (setting.FolderName == key.CategoryKey)
                {
                    return await GetResult(setting);
                }
            }

            throw new InvalidOperationException(string.Format("Invalid key! key=[{0}]", key.CategoryKey));
        }

        static async Task<ResourceList> GetResult(ResourceListSetting setting)
        {
            // Null means no stored list, so an empty one is built that carries the setting's file
            // and folder names.
            var resourceList = await ResourceLisPreferenceIO.Instance.ResolveAsync(setting.PriferenceFileName);
            if (resourceList == null)
            {
                resourceList = new ResourceList();
                resourceList.SetResourceListSetting(setting);
            }
            return resourceList;
        }

        public static async Task<Dictionary<string, ResourceList>> GetResourcePreferences()
        {
            // Count shortcut: with only "bgm" loaded, 1 < 2, so the loop loads "se"; with both
            // loaded, the cache is returned as is.
            if (ResourcePreferences.Count >= resourceSettingList.Count)
            {
                return ResourcePreferences;
            }

            foreach (var setting in resourceSettingList)
            {
                ResourceList resourceList;
                if (ResourcePreferences.TryGetValue(setting.FolderName, out resourceList) == false)
                {
                    resourceList = await GetResult(setting);
                    ResourcePreferences[setting.FolderName] = resourceList;
                }
            }

            return ResourcePreferences;

        }

        /// <summary>
        /// Replaces the whole cache, so its keys must be category names for later lookups to hit.
        /// </summary>
        public static void SetResourcePreferences(Dictionary<string, ResourceList> resourcePreferences)
        {
            ResourcePreferences = resourcePreferences;
        }
    }
}
