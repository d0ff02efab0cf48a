// Stand-in for Mono.Android: notifications, alarms, pending intents, the phone's SIM and logcat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        internal string Title;
        internal string Text;
        internal int SmallIcon;

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                notification.SmallIcon = icon;
                return this;
            }

            public Notification Build() => notification;
        }
    }

    /// <summary>The status bar: a posted notification is printed as "[notification] title: text". As Android, it refuses
    /// one without a small icon.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<int, Notification> shown = new Dictionary<int, Notification>();

        public void Notify(int id, Notification notification)
        {
            if (notification.SmallIcon == 0) throw new Java.Lang.IllegalArgumentException("Invalid notification (no valid small icon)");
            lock (shown) shown[id] = notification;
            Android.Device.Print("notification", $"{notification.Title}: {notification.Text}");
        }

        public void Cancel(int id)
        {
            lock (shown) shown.Remove(id);
        }

        public void CancelAll()
        {
            lock (shown) shown.Clear();
        }
    }

    [Flags]
    public enum PendingIntentFlags { CancelCurrent = 268435456, UpdateCurrent = 134217728 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        static readonly Dictionary<string, PendingIntent> broadcasts = new Dictionary<string, PendingIntent>();

        internal PendingIntent(Action<Activity, int> start)
        {
            IntentSender = new IntentSender(start);
        }

        PendingIntent(Context app, Intent intent)
        {
            Intent = intent;
            IntentSender = new IntentSender((activity, requestCode) => app.SendBroadcast(Intent));
        }

        public IntentSender IntentSender { get; }

        internal Intent Intent { get; private set; }

        /// <summary>The same PendingIntent for the same request code and intent (action, data, class); UpdateCurrent replaces its extras.</summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (broadcasts)
            {
                var key = $"{requestCode}|{intent.Action}|{intent.Data}|{intent.Component}";
                if (!broadcasts.TryGetValue(key, out var pending) || flags.HasFlag(PendingIntentFlags.CancelCurrent))
                    broadcasts[key] = pending = new PendingIntent(context.ApplicationContext, intent);
                if (flags.HasFlag(PendingIntentFlags.UpdateCurrent)) pending.Intent = intent;
                return pending;
            }
        }

        public void Send() => IntentSender.Start(null, 0);
    }

    public enum AlarmType { RtcWakeup = 0 }

    /// <summary>Sends each alarm's PendingIntent at its time (milliseconds since 1970, UTC) on the main looper.</summary>
    public class AlarmManager : Java.Lang.Object
    {
        readonly Dictionary<PendingIntent, (DateTime At, CancellationTokenSource Timer)> alarms = new Dictionary<PendingIntent, (DateTime, CancellationTokenSource)>();

        /// <summary>For the host: the alarms set and not yet gone off, with the intents they will send.</summary>
        public IList<(DateTime At, Intent Intent)> Scheduled
        {
            get
            {
                lock (alarms) return alarms.Select(a => (a.Value.At, a.Key.Intent)).OrderBy(a => a.At).ToList();
            }
        }

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            var at = DateTimeOffset.FromUnixTimeMilliseconds(triggerAtMillis).LocalDateTime;
            var timer = new CancellationTokenSource();
            lock (alarms)
            {
                Cancel(operation);
                alarms[operation] = (at, timer);
            }
            _ = GoOffAsync(operation, at, timer.Token);
        }

        public void Cancel(PendingIntent operation)
        {
            lock (alarms)
            {
                if (alarms.Remove(operation, out var alarm)) alarm.Timer.Cancel();
            }
        }

        async Task GoOffAsync(PendingIntent operation, DateTime at, CancellationToken ct)
        {
            for (TimeSpan wait; (wait = at - DateTime.Now) > TimeSpan.Zero;)
            {
                try
                {
                    await Task.Delay(wait < TimeSpan.FromDays(1) ? wait : TimeSpan.FromDays(1), ct).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
            }
            new Handler(Looper.MainLooper).Post(() =>
            {
                lock (alarms)
                {
                    if (ct.IsCancellationRequested) return;
                    alarms.Remove(operation);
                }
                operation.Send();
            });
        }
    }
}

namespace Android.Telephony
{
    /// <summary>The stand-in phone has a docomo SIM.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public string SimOperator => "44010";
    }
}

namespace Android.Util
{
    /// <summary>Logcat: the lines go to $DEVICE_DIR/logcat.txt.</summary>
    public static class Log
    {
        static readonly object gate = new object();

        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Warn(string tag, string msg) => Write('W', tag, msg);
        public static int Error(string tag, string msg) => Write('E', tag, msg);

        static int Write(char priority, string tag, string msg)
        {
            var line = $"{DateTime.Now:MM-dd HH:mm:ss.fff} {priority}/{tag}: {msg}{System.Environment.NewLine}";
            lock (gate) File.AppendAllText(Path.Combine(Android.Device.Folder(string.Empty), "logcat.txt"), line);
            return line.Length;
        }
    }
}

namespace Android
{
    /// <summary>The platform's own resources (android.R).</summary>
    public static class Resource
    {
        public static class Drawable
        {
            public const int SymDefAppIcon = 17301651;
        }
    }
}
