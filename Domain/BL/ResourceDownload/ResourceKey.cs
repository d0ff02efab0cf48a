/*
 * Splits a key at its first '/': "bgm/title" gives category "bgm"; a key without '/' throws.
 */
using System;

namespace Domain.BL.ResourceDownload
{
	public class ResourceKey
	{
        public string Key { get; }
        public string CategoryKey { get; }

        public ResourceKey(string key)
        {
            Key = key;
            CategoryKey = key.Substring(0, key.IndexOf('/'));
        }
    }
}
