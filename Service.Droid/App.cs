/*
 * Android application object that stores itself in a static field when constructed, so its static
 * helpers can reach resources, system services and package info. OnCreate sets the production
 * environment, registers the service resolver, starts Insights and hooks unhandled Android
 * exceptions, which are logged down the inner-exception chain. Activities pass their results
 * through NotifyActivityResult, which raises OnActivityResult for subscribers. The telephony
 * manager and identifier key are fetched lazily and cached in static fields.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using Android.Runtime;
using Android.Telephony;
using Android.Webkit;
using Domain;

namespace Service.Droid
{
    [Application]
    public class App : Application
    {
        private static App instance;

        public static App Instance { get { return instance; } }

        public App(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // Set before OnCreate runs, so static members such as Configuration and VersionCode
            // can dereference instance.
            instance = this;
        }

        public event EventHandler<ActivityResultEventArgs> OnActivityResult;

        public Action ShowStatusBar { get; set; }
        public Action HideStatusBar { get; set; }
        private static Context AppContext;
        private static TelephonyManager telephonyManager = null;
        private static string terminalKey = null;
         
        public override void OnCreate()
        {
            base.OnCreate();
            AppContext = ApplicationContext;

            Config.AppConfig.Instance.InitializeEnvironment(Domain.Config.ExecutionEnvironment.Environment.Production);
            // The resolver must be registered before the next line, because Insights reads its API
            // key from Resolver.AppConfig.
            Domain.Resolver.Initialize(new ServiceResolver());
            Xamarin.Insights.Initialize(Domain.Resolver.AppConfig.OsXamarinInsightsAPIKey, AppContext, false);
            AndroidEnvironment.UnhandledExceptionRaiser += UnhandledException;
        }
         
        public static Configuration Configuration => instance.Resources.Configuration;

        /// <summary>
        /// Uses the 'as' cast, so it returns null when the service is missing or is not of type T.
        /// </summary>
        private static T GetSystemService<T>(string name) where T : class
            => Android.App.Application.Context.GetSystemService(name) as T;

        public static AudioManager GetAudioManager() => GetSystemService<AudioManager>(Context.AudioService);

        public static int VersionCode
            => instance.PackageManager.GetPackageInfo(instance.PackageName, Android.Content.PM.PackageInfoFlags.Activities).VersionCode;

        /// <summary>
        /// 端末情報を取得するために利用
        /// </summary>
        public static TelephonyManager TelephonyManager
        {
            get
            {
                // Looked up once, and the same manager is returned on later calls.
                if (telephonyManager == null)
                {
                    telephonyManager = (TelephonyManager)instance.GetSystemService(Context.TelephonyService);
                }
                return telephonyManager;
            }
        }

        /// <summary>
        /// 端末識別キー
        /// </summary>
        public static string IdentifierKey
        {
            get
            {
                // A null result from the factory is not cached, so the key is requested again on
                // the next read.
                if (terminalKey != null)
                {
                    return terminalKey;
                }

                terminalKey = Com.Voltage.Phoneidentifierlibrary.PhoneIdentifierFactory.GetTerminalKey(Android.App.Application.Context);
                return terminalKey;
            }
        }
         
        /// <summary>
        /// Smallest width is the lesser of width and height in dp, so this value does not change
        /// when the device rotates.
        /// </summary>
        public static int ScreenWidth => Configuration.SmallestScreenWidthDp;

        public static int ScreenHeight => Configuration.ScreenHeightDp;
         
        private void UnhandledException(object sender, RaiseThrowableEventArgs e)
        {
            this.OutputLog(e.Exception);
        }

        /// <summary>
        /// rank is the nesting depth; an exception with one inner exception logs rank 0, then rank
        /// 1.
        /// </summary>
        private void OutputLog(global::System.Exception e, int rank = 0)
        {
            Domain.Resolver.Logging.Error("UNHANDLED ERROR", $"rank: {rank}");
            Domain.Resolver.Logging.Error("UNHANDLED ERROR", $"{e}");
            if (e.InnerException != null)
            {
                this.OutputLog(e.InnerException, rank + 1);
            }
        }

        /// <summary>
        /// With no subscribers the null-conditional call does nothing.
        /// </summary>
        public static void NotifyActivityResult(Activity activity, int requestCode, int resultCode, Intent data)
            => instance.OnActivityResult?.Invoke(activity, new ActivityResultEventArgs(requestCode, resultCode, data));
    }

    public class ActivityResultEventArgs : EventArgs
    {
        /// <summary>
        /// Kept private, so subscribers match it through IsTargetRequest instead of reading the raw
        /// number.
        /// </summary>
        private readonly int RequestCode;

        public int ResultCode { get; }

        public Intent Data { get; }

        public bool IsTargetRequest(Droid.Config.ActivityRequestCode code) => this.RequestCode == (int)code;

        public ActivityResultEventArgs(int requestCode, int resultCode, Intent data)
        {
            this.RequestCode = requestCode;
            this.ResultCode = resultCode;
            this.Data = data;
        }
    }
}
