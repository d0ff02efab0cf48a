using System;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Xf.Resources
{
    static class ResourceLoader
    {
        private static readonly string[] resourceNames;

        static ResourceLoader()
        {
            resourceNames = typeof (ResourceLoader).GetTypeInfo()
                                                   .Assembly.GetManifestResourceNames();
        }

        private static string GetEmbeddedResourcePath(string resourceFileName)
        {
            var resources = resourceNames.Where(x => x.EndsWith(resourceFileName, StringComparison.CurrentCultureIgnoreCase))
                                         .ToArray();
            if (!resources.Any())
            {
                throw new Exception($"Resource ending with {resourceFileName} not found.");
            }
            if (resources.Count() > 1)
            {
                throw new Exception($"Multiple resources ending with {resourceFileName} found: {Environment.NewLine}{string.Join(Environment.NewLine, resources)}");
            }
            return resources.Single();
        }

        public static ImageSource Image(string fileName)
        {
            return ImageSource.FromResource(ImagePath(fileName), null);
        }

        public static string ImagePath(string fileName)
        {
            return GetEmbeddedResourcePath($".Images.{fileName}");
        }
    }
}
