using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Gms.Gcm;
using Android.OS;

using Domain;
using Domain.BL.Notification;
using Domain.BL.Notification.Remote;

namespace Service.Droid.Notification.Remote
{
    /// <summary>
    /// プッシュ通知の受信と登録
    /// </summary>
    public class PushNotificationListener : IPushNotificationListener
    {
        private const string Tag = "PushNotification";

        /// <summary>
        /// アプリ使用中はアプリ内で、それ以外は通知領域に表示する
        /// </summary>
        public void OnMessage(IDictionary<string, object> Parameters)
        {
            object message;
            Parameters.TryGetValue(PushNotificationKey.Message, out message);
            // 通知オフならスキップ
            if (!GameRegistry.UserOption.IsPermitNotification)
            {
                return;
            }
            if (this.ShouldShowNotification())
            {
                NotificationField.Notify(Application.Context, NotificationField.PushNotificationId, AppSettings.AppShortTitle, $"{message}");
                return;
            }
            new Handler(Looper.MainLooper).Post(() => Resolver.NotificationField.OnAlertNotification($"{message}"));
        }

        public void OnRegistered(string Token)
        {
            new DeviceTokenRegistrationService().Register(Token);
        }

        public void OnUnregistered()
        {
            Resolver.Logging.Info(Tag, "unregistered");
        }

        public void OnError(string message)
        {
            Resolver.Logging.Error(Tag, message);
        }

        public bool ShouldShowNotification() => !Resolver.AppliInfo.IsActive;
    }

    /// <summary>
    /// GCMのメッセージを受ける
    /// </summary>
    [Android.App.Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class PushListenerService : GcmListenerService
    {
        public override void OnMessageReceived(string from, Bundle data)
        {
            new PushNotificationListener().OnMessage(data.KeySet().ToDictionary(key => key, key => (object)data.GetString(key)));
        }
    }
}
