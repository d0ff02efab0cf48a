// Stand-in for Mono.Android: the application, activities and the instrumentation the host drives them with.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Application : ContextWrapper
    {
        public Application(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Content.Context.CurrentApplication = this;
        }

        /// <summary>The application's context.</summary>
        public static Context Context => Content.Context.CurrentApplication;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : ContextWrapper
    {
        public Intent Intent { get; set; } = new Intent();

        public Window Window { get; } = new Window();

        public bool IsFinishing { get; private set; }

        /// <summary>The activity in front (the one the user sees).</summary>
        internal static Activity Current { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnActivityResult(int requestCode, [Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Android.Device.Print("activity", $"finish {GetType().Name}");
        }

        /// <summary>Starts what the sender holds (e.g. the store's buy screen); its answer comes to OnActivityResult.</summary>
        public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, ActivityFlags flagsMask, ActivityFlags flagsValues, int extraFlags)
            => intent.Start(this, requestCode);

        /// <summary>The system answers a request of this activity.</summary>
        internal void DeliverResult(int requestCode, Result resultCode, Intent data)
            => new Handler(Looper.MainLooper).Post(() => OnActivityResult(requestCode, resultCode, data));

        internal void PerformCreate(Bundle bundle)
        {
            Current = this;
            OnCreate(bundle);
        }

        internal void PerformStart() => OnStart();
        internal void PerformRestart() => OnRestart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
    }

    public class Service : ContextWrapper
    {
    }

    /// <summary>How the host (the launcher, or a test) drives the app's lifecycle.</summary>
    public class Instrumentation : Java.Lang.Object
    {
        public void CallApplicationOnCreate(Application app) => app.OnCreate();
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.PerformCreate(icicle);
        public void CallActivityOnStart(Activity activity) => activity.PerformStart();
        public void CallActivityOnRestart(Activity activity) => activity.PerformRestart();
        public void CallActivityOnResume(Activity activity) => activity.PerformResume();
        public void CallActivityOnPause(Activity activity) => activity.PerformPause();
        public void CallActivityOnStop(Activity activity) => activity.PerformStop();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataScheme { get; set; }
    }
}
