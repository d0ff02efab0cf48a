using System;
using System.IO;
using System.Threading.Tasks;
using Domain.BL.Notification.Remote;
using Domain.BL.Preference;
using Xunit;

namespace Tests.Domain
{
    [Preference("TestsNeverSaved")]
    public class NeverSaved : IPreference<NeverSaved>
    {
        public string Name { get; set; } = "new";
    }

    public class PreferenceTests
    {
        [Fact]
        public async Task SavedPreferenceReadsBack()
        {
            await PreferenceIO.Instance.SaveAsync(new NotificationPreferences { DeviceToken = "t2", EnabledRemote = false });
            var read = await PreferenceIO.Instance.ResolveAsync<NotificationPreferences>();
            File.Delete(Path.Combine(Environment.GetEnvironmentVariable("DEVICE_DIR"), "files", "Preference", "NotificationPreferences"));

            Assert.Equal(("t2", false), (read.DeviceToken, read.EnabledRemote));
        }

        [Fact]
        public async Task AbsentPreferenceIsNew()
        {
            var read = await PreferenceIO.Instance.ResolveOrNewIfNotExist<NeverSaved>();
            Assert.Equal("new", read.Name);
        }
    }
}
