using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Domain;
using Domain.BL.Ad;
using Domain.BL.Notice;
using Domain.BL.Preference;
using Xunit;

namespace Tests
{
    /// <summary>Start-up: from the launch to the nonmember top or the contents page.</summary>
    [Collection("App")]
    public class LaunchTests
    {
        [Fact]
        public async Task OpeningLeadsToNonmemberTop()
        {
            var boot = AppHost.Output.Lines.ToList();
            var browser = boot.FindIndex(l => l.StartsWith("[browser] open http://adv.example/app/getCookie.php"));
            Assert.InRange(browser, 0, boot.IndexOf("[activity] finish MainActivity"));
            Assert.InRange(boot.IndexOf("[adjust] open torritia2ldk://logo/?accd=" + AppHost.AdId), browser, boot.IndexOf("[media] start opmv.mp4"));

            var movie = AppHost.LineAsync(l => l == "[media] start opmv.mp4");
            await AppHost.NonmemberAsync();
            await movie;
        }

        [Fact]
        public async Task MemberGetsPopupTopAndNotices()
        {
            await AppHost.MemberAsync();
            await AppHost.RunOnMainAsync(() => new PopupShow().SaveAsync());
            var snsId = GameRegistry.Player.SnsId;
            var started = AppHost.LineAsync(l => l.EndsWith("/android_app/appStartingNotify 200"));
            var top = AppHost.LineAsync(l => l.EndsWith(" /mypage/top 200"));

            await AppHost.StartUpAsync();
            await AppHost.WaitUntilAsync(() => AppHost.WebView?.Title == "お知らせ 1");
            Assert.False(top.IsCompleted);
            await AppHost.TapAsync("popup_closebtn");
            await top;
            await AppHost.WaitUntilAsync(() => AppHost.WebView.Url == AppHost.TopUrl);

            await started;
            Assert.True(AppHost.ServerState.DeviceTokens.ContainsKey(snsId));
        }

        [Fact]
        public async Task StartUriAdIdIsRegistered()
        {
            await AppHost.MemberAsync();
            AdRepository.adProperty = null; // kept per process: the launcher given a start URI is a new one
            var before = AppHost.ServerState.AdIds.Count;
            await AppHost.StartUpAsync("torritia2ldk://logo?accd=" + AppHost.AdId);
            await AppHost.MemberAsync();
            var ad = Assert.Single(AppHost.ServerState.AdIds.Skip(before));
            Assert.Equal((GameRegistry.Player.SnsId, AppHost.AdId, Resolver.Device.VID), (ad.SnsId, ad.Accd, ad.TerminalKey));
        }

        [Fact]
        public async Task ForcedUpdateAsksAgain()
        {
            var settings = AppHost.ServerSettings;
            var (version, type) = (settings.LatestVersion, settings.UpdateType);
            try
            {
                (settings.LatestVersion, settings.UpdateType) = ("9.9", 1);
                var store = AppHost.LineAsync(l => l.StartsWith("[store] open market://details?id=com.example.j.2ldk"));
                await AppHost.LaunchAsync();
                await AppHost.AnswerAsync("接続する環境", "本番");
                await AppHost.WaitUntilAsync(() => UserDialogs.Open?.Contains("アップデートしてください") == true);
                Assert.DoesNotContain("後で", UserDialogs.Open);
                await AppHost.AnswerAsync("アップデートしてください", "アップデート");
                await store;
                await AppHost.AnswerAsync("アップデートしてください", "アップデート");
            }
            finally
            {
                (settings.LatestVersion, settings.UpdateType) = (version, type);
            }
        }

        [Fact]
        public async Task OptionalUpdateCanWait()
        {
            var settings = AppHost.ServerSettings;
            var (version, type) = (settings.LatestVersion, settings.UpdateType);
            try
            {
                (settings.LatestVersion, settings.UpdateType) = ("9.9", 2);
                var from = AppHost.Output.Lines.Count;
                var startUp = AppHost.StartUpAsync();
                await AppHost.AnswerAsync("アップデートしてください", "後で");
                await startUp;
                Assert.DoesNotContain(AppHost.Output.Lines.Skip(from), l => l.StartsWith("[store]"));
            }
            finally
            {
                (settings.LatestVersion, settings.UpdateType) = (version, type);
            }
        }

        [Fact]
        public async Task MaintenanceBlocksUntilOver()
        {
            try
            {
                AppHost.ServerSettings.Maintenance = true;
                var startUp = AppHost.StartUpAsync();
                await AppHost.AnswerAsync("只今メンテナンス中です", "OK");
                await AppHost.WaitUntilAsync(() => UserDialogs.Open?.Contains("只今メンテナンス中です") == true);
                AppHost.ServerSettings.Maintenance = false;
                await AppHost.AnswerAsync("只今メンテナンス中です", "OK");
                await startUp;
            }
            finally
            {
                AppHost.ServerSettings.Maintenance = false;
            }
        }
    }
}
