// Stand-in for Mono.Android: contexts, intents, broadcasts, bound services, the package (from AndroidManifest.xml) and the assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public const string TelephonyService = "phone";
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";

        /// <summary>The application, which the system created first.</summary>
        internal static Context CurrentApplication;

        public Context()
        {
        }

        public Context(IntPtr handle, Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual Context ApplicationContext => CurrentApplication ?? this;

        public virtual string PackageName => Manifest.Package;

        public virtual PackageManager PackageManager { get; } = new PackageManager();

        public virtual Resources Resources { get; } = new Resources();

        public virtual AssetManager Assets { get; } = new AssetManager();

        public virtual object GetSystemService(string name) => SystemServices.Get(name);

        /// <summary>A VIEW intent opens the browser (http), the store (market) or the app that takes the scheme.</summary>
        public virtual void StartActivity(Intent intent)
        {
            var uri = intent.Data?.ToString() ?? string.Empty;
            var what = uri.StartsWith("market:") ? "store" : uri.StartsWith("http") ? "browser" : "activity";
            Android.Device.Print(what, $"open {uri}");
        }

        public virtual void SendBroadcast(Intent intent) => Broadcasts.Send(this, intent);

        public virtual void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => Broadcasts.Register(receiver, filter);

        /// <summary>Binds the service the intent names; the device has Google Play's billing service.</summary>
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            var binder = Com.Android.Vending.Billing.PlayStore.Bind(service);
            if (binder == null) return false;
            new Handler(Looper.MainLooper).Post(() => conn.OnServiceConnected(new ComponentName(service.Package, binder.GetType().Name), binder));
            return true;
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        public ContextWrapper(IntPtr handle, Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    /// <summary>The system services a context hands out, one of each per device.</summary>
    internal static class SystemServices
    {
        static readonly Dictionary<string, Func<object>> factories = new Dictionary<string, Func<object>>();
        static readonly Dictionary<string, object> services = new Dictionary<string, object>();

        static SystemServices()
        {
            Register(Context.AudioService, () => new Android.Media.AudioManager());
            Register(Context.TelephonyService, () => new Android.Telephony.TelephonyManager());
            Register(Context.NotificationService, () => new NotificationManager());
            Register(Context.AlarmService, () => new AlarmManager());
        }

        public static void Register(string name, Func<object> factory)
        {
            lock (services) factories[name] = factory;
        }

        public static object Get(string name)
        {
            lock (services)
            {
                if (!services.TryGetValue(name, out var service) && factories.TryGetValue(name, out var factory))
                    services[name] = service = factory();
                return service;
            }
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ActionHeadsetPlug = "android.intent.action.HEADSET_PLUG";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        /// <summary>An explicit intent for a class of the app.</summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        internal Type Component { get; }

        public string Package { get; private set; }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public Bundle Extras { get; } = new Bundle();

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            Extras.PutInt(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras.GetString(name);

        public int GetIntExtra(string name, int defaultValue) => Extras.ContainsKey(name) ? Extras.GetInt(name) : defaultValue;
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();

        public IntentFilter(string action)
        {
            AddAction(action);
        }

        public void AddAction(string action) => actions.Add(action);

        internal bool HasAction(string action) => actions.Contains(action);
    }

    /// <summary>Delivers broadcasts on the main looper: to receivers registered at run time, to [BroadcastReceiver]
    /// classes whose [IntentFilter] has the action, to the class an explicit intent names, and to the system's media scanner.</summary>
    internal static class Broadcasts
    {
        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> registered = new List<(BroadcastReceiver, IntentFilter)>();

        public static void Register(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (registered) registered.Add((receiver, filter));
        }

        public static void Send(Context context, Intent intent)
        {
            var main = new Handler(Looper.MainLooper);
            if (intent.Action == Intent.ActionMediaScannerScanFile) main.Post(() => Android.Device.Print("gallery", $"added {intent.Data.Path}"));
            List<BroadcastReceiver> receivers;
            lock (registered) receivers = registered.Where(r => intent.Component == null && r.Filter.HasAction(intent.Action)).Select(r => r.Receiver).ToList();
            receivers.AddRange(Android.Device.Declared(typeof(BroadcastReceiver), typeof(BroadcastReceiverAttribute))
                .Where(t => intent.Component != null ? t == intent.Component : t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                .Select(t => (BroadcastReceiver)Activator.CreateInstance(t, true)));
            foreach (var receiver in receivers) main.Post(() => receiver.OnReceive(context.ApplicationContext, intent));
        }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);

        void OnServiceDisconnected(ComponentName name);
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }
        public string ClassName { get; }
    }

    [Flags]
    public enum Bind { AutoCreate = 1 }

    [Flags]
    public enum ActivityFlags { NewTask = 268435456 }

    /// <summary>What a PendingIntent starts: a broadcast, or a system screen that answers the activity.</summary>
    public class IntentSender : Java.Lang.Object
    {
        readonly Action<Activity, int> start;

        internal IntentSender(Action<Activity, int> start)
        {
            this.start = start;
        }

        internal void Start(Activity activity, int requestCode) => start(activity, requestCode);
    }

    /// <summary>Xf.Droid's Properties/AndroidManifest.xml, copied beside the program.</summary>
    internal static class Manifest
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly Lazy<XElement> root = new Lazy<XElement>(() => XElement.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")));

        public static string Package => (string)root.Value.Attribute("package");
        public static string VersionName => (string)root.Value.Attribute(android + "versionName");
        public static int VersionCode => (int)root.Value.Attribute(android + "versionCode");
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }

        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Manifest.Package) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = Manifest.Package, VersionName = Manifest.VersionName, VersionCode = Manifest.VersionCode };
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>The stand-in device's screen: a phone of 360 x 640 dp.</summary>
    public class Configuration : Java.Lang.Object
    {
        public int ScreenHeightDp { get; set; } = 640;
        public int SmallestScreenWidthDp { get; set; } = 360;
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
    }

    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration { get; } = new Configuration();
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        public Java.IO.FileDescriptor FileDescriptor { get; internal set; }
        public long StartOffset { get; internal set; }
        public long Length { get; internal set; }
    }

    /// <summary>Xf.Droid's Assets folder, copied beside the program.</summary>
    public class AssetManager : Java.Lang.Object
    {
        static string PathOf(string fileName)
        {
            var path = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", fileName);
            if (!File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return path;
        }

        public AssetFileDescriptor OpenFd(string fileName)
        {
            var path = PathOf(fileName);
            return new AssetFileDescriptor { FileDescriptor = new Java.IO.FileDescriptor(path), StartOffset = 0, Length = new FileInfo(path).Length };
        }
    }
}
