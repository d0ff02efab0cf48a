using System;
using Domain.BL.AppliVersion;
using Domain.BL.Footer;
using Domain.BL.Notice;
using Domain.BL.User;
using Newtonsoft.Json;
using Xunit;

namespace Tests.Domain
{
    public class RuleTests
    {
        [Theory]
        [InlineData(null, true)]
        [InlineData(-1, true)]
        [InlineData(1, false)]
        public void PopupShowsOncePerReset(int? minutesFromReset, bool expected)
        {
            var now = DateTime.Now;
            var reset = DateTime.Today.AddHours(now.Hour < 4 ? -8 : now.Hour < 16 ? 4 : 16);
            var popup = new PopupShow { LastShowTime = minutesFromReset.HasValue ? reset.AddMinutes(minutesFromReset.Value) : null };

            Assert.Equal(expected, popup.CanShow());
        }

        sealed class App : AppliInfoServiceBase
        {
            public App(string version) { Version = new Version(version); }
            public override Version Version { get; }
        }

        [Theory]
        [InlineData("1.0", VersionUpdateMode.Optional)]
        [InlineData("1.2", VersionUpdateMode.NoUpdate)]
        public void OlderAppTakesServerMode(string app, VersionUpdateMode expected)
        {
            var info = new UpdateInfo { LatestVersion = new Version(1, 2), Mode = VersionUpdateMode.Optional };

            var updater = new VersionUpdater(new App(app), info);

            Assert.Equal(expected, updater.mode);
        }

        const string Footer = "{\"footer\":[{\"sort_number\":1,\"enable_flag\":1,"
            + "\"image\":{\"file_name\":\"http://h/f1.png\",\"update_at\":\"100\"},"
            + "\"active_image\":{\"file_name\":\"http://h/f1a.png\",\"update_at\":\"100\"},"
            + "\"inactive_image\":{\"file_name\":\"\",\"update_at\":\"\"},"
            + "\"action\":{\"command\":\"COMMAND\",\"url\":\"http://h/mypage\",\"function\":\"\"}}]}";

        [Theory]
        [InlineData("weblink", 1, false)]
        [InlineData("back", 1, true)]
        [InlineData("weblink", 2, true)]
        public void FooterComparerFindsChange(string command, int order, bool changed)
        {
            var current = JsonConvert.DeserializeObject<FooterButtonSettings>(Footer.Replace("COMMAND", "weblink"));
            var next = JsonConvert.DeserializeObject<FooterButtonSettings>(Footer.Replace("COMMAND", command).Replace("\"sort_number\":1", $"\"sort_number\":{order}"));

            Assert.Equal(changed, current.ComparerTo(next.Infomation[0]));
        }
    }
}
