using System;

using Android.App;
using Android.Content;

using Domain.BL.Notification.Local;

namespace Service.Droid.Notification.Local
{
    /// <summary>
    /// ローカル通知 (指定時刻の通知はAlarmManagerからLocalNotificationReceiverが出す)
    /// </summary>
    public class LocalNotification : ILocalNotification
    {
        private static Context Context => Application.Context;

        private static AlarmManager AlarmManager => (AlarmManager)Context.GetSystemService(Context.AlarmService);

        public void Show(string title, string body, int id = 0)
        {
            NotificationField.Notify(Context, id, title, body);
        }

        public void Show(string title, string body, int id, DateTime notifyTime)
        {
            var triggerAt = new DateTimeOffset(notifyTime).ToUnixTimeMilliseconds();
            AlarmManager.Set(AlarmType.RtcWakeup, triggerAt, CreatePendingIntent(id, title, body));
        }

        public void Cancel(int id)
        {
            AlarmManager.Cancel(CreatePendingIntent(id, null, null));
            NotificationField.Manager.Cancel(id);
        }

        private static PendingIntent CreatePendingIntent(int id, string title, string body)
        {
            var intent = new Intent(Context, typeof(LocalNotificationReceiver))
                .PutExtra(LocalNotificationReceiver.Title, title)
                .PutExtra(LocalNotificationReceiver.Body, body)
                .PutExtra(LocalNotificationReceiver.Id, id);
            return PendingIntent.GetBroadcast(Context, id, intent, PendingIntentFlags.UpdateCurrent);
        }
    }

    /// <summary>
    /// 指定時刻になったらローカル通知を出す
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class LocalNotificationReceiver : BroadcastReceiver
    {
        internal const string Title = "title";
        internal const string Body = "body";
        internal const string Id = "id";

        public override void OnReceive(Context context, Intent intent)
        {
            NotificationField.Notify(context, intent.GetIntExtra(Id, 0), intent.GetStringExtra(Title), intent.GetStringExtra(Body));
        }
    }
}
