// Stand-in for Xamarin.Forms: images, image sources and the activity indicator.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Image : View
    {
        public ImageSource Source { get; set; }
        public Aspect Aspect { get; set; } = Aspect.AspectFit;
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
        public Color Color { get; set; } = Color.Default;
    }

    public abstract class ImageSource : Element
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource FromResource(string resource, Assembly sourceAssembly = null)
        {
            var assembly = sourceAssembly ?? Assembly.GetCallingAssembly();
            return new StreamImageSource
            {
                Stream = ct => Task.FromResult(assembly.GetManifestResourceStream(resource)),
                Name = resource
            };
        }

        public static ImageSource FromUri(Uri uri) => new UriImageSource { Uri = uri };
    }

    public class StreamImageSource : ImageSource
    {
        public Func<CancellationToken, Task<Stream>> Stream { get; set; }

        /// <summary>The resource it was made from, as the screen shows it.</summary>
        internal string Name { get; set; }

        public override string ToString() => Name;
    }

    public class UriImageSource : ImageSource
    {
        public Uri Uri { get; set; }
        public bool CachingEnabled { get; set; } = true;
        public TimeSpan CacheValidity { get; set; } = TimeSpan.FromDays(1);

        public override string ToString() => Uri?.AbsoluteUri;
    }
}
