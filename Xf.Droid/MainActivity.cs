/*
 * Launcher activity: single task, portrait, full screen, and also reachable through VIEW intents
 * for a custom scheme with host "logo". OnCreate initializes Forms and the dialog and image
 * libraries, then loads MainApp. It also supplies the status-bar delegates used by the video and
 * web renderers and a callback that finishes the activity when ad measurement opens a browser.
 * Finally it passes any launching URI to ad measurement.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Core;
using Domain.BL.Error;
using Service.Droid;
using Xamarin.Forms;

namespace Xf.Droid
{
    [Activity(Label = "上司と2LDK",
              Icon = "@drawable/icon",
              MainLauncher = true,
              LaunchMode = LaunchMode.SingleTask,
              Theme = "@style/MyTheme",
              ScreenOrientation = ScreenOrientation.Portrait,
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    [IntentFilter(new[] { "android.intent.action.VIEW" },
                  Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" },
                  DataHost = "logo",
                  DataScheme = "torritia2ldk")]
    public class MainActivity : ActivityBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Full-screen mode is set before the app loads, and HideStatusBar and ShowStatusBar
            // toggle this same flag later.
            this.Window.AddFlags(WindowManagerFlags.Fullscreen);

            Forms.Init(this, bundle);
            Acr.UserDialogs.UserDialogs.Init(this);
            FFImageLoading.Forms.Droid.CachedImageRenderer.Init();
            LoadApplication(new MainApp());

            Domain.BL.Ad.AdMeasurement.OnLaunchBrowser = (s, e) =>
            {
                this.Finish();
            };

            Service.Droid.App.Instance.ShowStatusBar = () =>
            {
                this.Window.ClearFlags(WindowManagerFlags.Fullscreen);
            };

            Service.Droid.App.Instance.HideStatusBar = () =>
            {
                this.Window.AddFlags(WindowManagerFlags.Fullscreen);
            };

            // Only the intent that created this activity is inspected. Data is null for a normal
            // launcher start, so the ad handling is skipped.
            var uri = Intent.Data;
            if (uri != null)
            {
                // Failures from URI parsing or ad measurement are reported to ErrorHandler and do
                // not abort startup.
                try
                {
                    Domain.BL.Ad.AdMeasurement.OnAppWillOpenUrl(new System.Uri(uri.ToString()));
                    Domain.ActionExecutor.ExecuteTask(() => Domain.BL.Ad.AdIdGetServiceException.SaveAdIdIfNeeded(Domain.Resolver.AdIdGetService, new System.Uri(uri.ToString())));
                }
                catch (System.Exception ex)
                {
                    ErrorHandler.Handle(ex);
                }
            }
        }
    }
}
