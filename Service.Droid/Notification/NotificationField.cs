using System;

using Android.App;
using Android.Content;

using Domain.BL.Notification;

namespace Service.Droid.Notification
{
    /// <summary>
    /// 通知領域 (NotificationManager)
    /// </summary>
    public class NotificationField : INotificationField
    {
        /// <summary>
        /// プッシュ通知の通知ID (ローカル通知はページが決めたIDを使う)
        /// </summary>
        internal const int PushNotificationId = int.MaxValue;

        internal static NotificationManager Manager
            => (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);

        /// <summary>
        /// アプリ使用中に届いたプッシュ通知のメッセージを表示する
        /// </summary>
        public Action<string> AlertNotification { get; set; }

        public void DeletionPushNotificationField()
        {
            Manager.Cancel(PushNotificationId);
        }

        public void DeleteAll()
        {
            Manager.CancelAll();
        }

        /// <summary>
        /// 通知領域に通知を出す
        /// </summary>
        internal static void Notify(Context context, int id, string title, string body)
        {
            var notification = new Android.App.Notification.Builder(context)
                .SetContentTitle(title)
                .SetContentText(body)
                .SetSmallIcon(Android.Resource.Drawable.SymDefAppIcon)
                .Build();
            Manager.Notify(id, notification);
        }
    }
}
