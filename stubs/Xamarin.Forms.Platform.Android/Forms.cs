// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init finds [assembly: ExportRenderer] and [assembly: Dependency]
// in the loaded assemblies, serves Device on the main looper, and hands the platform its hooks.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static Context Context { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Idiom = activity.Resources.Configuration.SmallestScreenWidthDp >= 600 ? TargetIdiom.Tablet : TargetIdiom.Phone;
            if (IsInitialized) return;
            IsInitialized = true;

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (ExportRendererAttribute attribute in assembly.GetCustomAttributes(typeof(ExportRendererAttribute), false))
                    Platform.Android.Platform.RegisterRenderer(attribute.Handler, attribute.Target);
                foreach (DependencyAttribute attribute in assembly.GetCustomAttributes(typeof(DependencyAttribute), false))
                    DependencyService.Register(attribute.Implementor);
            }
            Element.Attached = Platform.Android.Platform.Attach;
            Element.Detached = Platform.Android.Platform.Detach;
            Application.MainPageChanged = Platform.Android.Platform.SetPage;
        }

        sealed class AndroidPlatformServices : IPlatformServices
        {
            public void BeginInvokeOnMainThread(Action action) => new Handler(Looper.MainLooper).Post(action);

            public void OpenUriAction(Uri uri) => Context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.OriginalString)));
        }
    }
}
