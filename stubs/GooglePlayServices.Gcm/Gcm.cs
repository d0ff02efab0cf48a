// Stand-in for Xamarin.GooglePlayServices.Gcm: an instance ID token that stays for the device folder, and
// PushServer.Send (the host's hook) that delivers a push to the app's GcmListenerService.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Gms.Gcm
{
    public static class GoogleCloudMessaging
    {
        public const string InstanceIdScope = "GCM";
    }

    /// <summary>The app's service that hears pushes ([Service] with an [IntentFilter] for c2dm RECEIVE).</summary>
    public abstract class GcmListenerService : Service
    {
        public virtual void OnMessageReceived(string from, Bundle data)
        {
        }
    }

    /// <summary>The push server, for the host: sends a message to the app on this device.</summary>
    public static class PushServer
    {
        const string Receive = "com.google.android.c2dm.intent.RECEIVE";

        /// <summary>Delivers {"message": message} to the app's GcmListenerService off the main thread.</summary>
        public static Task Send(string message)
        {
            var type = Android.Device.Declared(typeof(GcmListenerService), typeof(ServiceAttribute))
                .FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(Receive)));
            if (type == null) throw new InvalidOperationException("the app declares no GcmListenerService for " + Receive);
            var data = new Bundle();
            data.PutString("message", message);
            var service = (GcmListenerService)Activator.CreateInstance(type, true);
            return Task.Run(() => service.OnMessageReceived(Iid.InstanceID.SenderOf(Android.App.Application.Context), data));
        }
    }
}

namespace Android.Gms.Gcm.Iid
{
    public class InstanceID
    {
        readonly Context context;

        InstanceID(Context context)
        {
            this.context = context;
        }

        static string PathOf(Context context) => Path.Combine(Android.Device.Folder("gcm"), context.PackageName);

        public static InstanceID GetInstance(Context context) => new InstanceID(context.ApplicationContext);

        /// <summary>The registration token for the sender; a new one only when the device folder has none.</summary>
        public string GetToken(string authorizedEntity, string scope)
        {
            var path = PathOf(context);
            if (!File.Exists(path)) File.WriteAllLines(path, new[] { authorizedEntity, Convert.ToBase64String(RandomNumberGenerator.GetBytes(96)).TrimEnd('=').Replace('+', '-').Replace('/', '_') });
            return File.ReadAllLines(path)[1];
        }

        internal static string SenderOf(Context context) => File.Exists(PathOf(context)) ? File.ReadAllLines(PathOf(context))[0] : null;
    }
}
