using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Domain;
using Domain.BL.Notification.Local;
using Domain.BL.Sound;
using Xunit;

namespace Tests.Platform
{
    [Collection("App")]
    public class DeviceTests
    {
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task BgmIsNotPlayableInSilentModeWithoutHeadset()
        {
            var audio = (AudioManager)AppHost.App.GetSystemService(Context.AudioService);
            async Task<bool> PlayableAfter(Action change)
            {
                var changed = new TaskCompletionSource<bool>();
                EventHandler<bool> handler = (s, enabled) => changed.TrySetResult(enabled);
                Resolver.SoundStatus.OnChangeEnabled += handler;
                change();
                Assert.Equal(await changed.Task.WaitAsync(Timeout), AppHost.RunOnMain(() => Resolver.SoundStatus.isPlayable()));
                Resolver.SoundStatus.OnChangeEnabled -= handler;
                return changed.Task.Result;
            }
            try
            {
                Assert.False(await PlayableAfter(() => audio.RingerMode = RingerMode.Silent));
                Assert.True(await PlayableAfter(() => audio.WiredHeadsetOn = true));
                Assert.False(await PlayableAfter(() => audio.WiredHeadsetOn = false));
            }
            finally
            {
                audio.WiredHeadsetOn = false;
                audio.RingerMode = RingerMode.Normal;
            }
        }

        [Fact]
        public async Task DateNotificationIsSetAt10OclockOnlyWithin7Days()
        {
            var alarms = (AlarmManager)AppHost.App.GetSystemService(Context.AlarmService);
            var soon = DateTime.Now.AddDays(3);
            AppHost.RunOnMain(() =>
            {
                LocalNotificationSetter.SetFromDate("3日後", 9101, soon);
                LocalNotificationSetter.SetFromDate("30日後", 9102, DateTime.Now.AddDays(30));
                return true;
            });
            var alarm = Assert.Single(alarms.Scheduled, a => a.Intent.GetIntExtra("id", 0) is 9101 or 9102);
            Assert.Equal(soon.Date.AddHours(10), alarm.At);
            Assert.Equal("3日後", alarm.Intent.GetStringExtra("body"));

            AppHost.RunOnMain(() => { Resolver.LocalNotification.Cancel(9101); return true; });
            Assert.DoesNotContain(alarms.Scheduled, a => a.Intent.GetIntExtra("id", 0) == 9101);

            var shown = AppHost.Output.WaitForLineAsync(line => line == "[notification] 上司と2LDK: すぐ", Timeout);
            AppHost.RunOnMain(() => { LocalNotificationSetter.SetFromDelay("すぐ", 9103, 0.2); return true; });
            await shown;
        }
    }
}
