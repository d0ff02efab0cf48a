// Stand-in for FFImageLoading: a plain stand-in. Images load through Xamarin.Forms' own sources; nothing is cached.
using System;
using Xamarin.Forms;

namespace FFImageLoading.Cache
{
    public enum CacheType { Memory, Disk, All }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public TimeSpan? CacheDuration { get; set; }

        /// <summary>The stand-in keeps no cache: there is nothing to clear.</summary>
        public static void ClearCache(Cache.CacheType cacheType)
        {
        }
    }
}

namespace FFImageLoading.Forms.Droid
{
    public static class CachedImageRenderer
    {
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            IsInitialized = true;
        }
    }
}
