using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.Gms.Gcm;
using Domain;
using Domain.BL.Notice;
using Domain.BL.Preference;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    /// <summary>The contents page: the page's native calls (JS API, link API), footer, support menu, errors, push.</summary>
    [Collection("App")]
    public class ContentsTests
    {
        const string Host = "https://2ldk.contents.example";

        /// <summary>Calls the JS API as the page would and returns the callback script injected.</summary>
        static async Task<string> CallAsync(string call)
        {
            var name = call.Split('?')[0];
            var url = "(\"appcall://" + name.Substring(0, name.IndexOf('/')).ToLowerInvariant() + name.Substring(name.IndexOf('/'));
            var script = AppHost.LineAsync(l => l.StartsWith("[webview] javascript:") && l.Contains(url));
            AppHost.Navigate("appcall://" + call);
            return await script;
        }

        static async Task PlayBgmAsync()
        {
            await CallAsync("Bgm/Stop?params={\"fadeOut\":false}");
            var started = AppHost.LineAsync(l => l == "[media] start mypage.m4a");
            await CallAsync("Bgm/Play?params={\"audioName\":\"mypage\"}");
            await started;
        }

        [Fact]
        public async Task JsApiRunsAndCallsBack()
        {
            await AppHost.MemberAsync();
            var played = AppHost.LineAsync(l => l == "[media] start tap.m4a");
            var script = await CallAsync("Se/Play?params={\"audioName\":\"tap\"}&callback=onSe");
            await played;
            Assert.Contains("NativeApi.success(\"appcall://se/Play?params=%7B%22audioName%22:%22tap%22%7D&callback=onSe\", \"onSe\"", script);

            await Task.Delay(100); // the sound effect has ended and released its player
            Assert.Contains("NativeApi.success(", await CallAsync("Se/SetVolume?params={\"volume\":0.5}"));
        }

        [Fact]
        public async Task JsApiParamError()
        {
            await AppHost.MemberAsync();
            var script = await CallAsync("Bgm/Play?params={\"volume\":1}&callback=onBgm");
            Assert.Contains("NativeApi.error(\"appcall://bgm/Play?params=%7B%22volume%22:1%7D&callback=onBgm\", 201,", script);
        }

        [Fact]
        public async Task FooterRebuiltAndTapped()
        {
            await AppHost.MemberAsync();
            var commands = new[] { "back", "reload", "weblink", "support", "callback", "weblink" };
            var footer = JsonConvert.SerializeObject(new
            {
                footer = commands.Select((command, i) =>
                {
                    var image = new { file_name = $"{Host}/img/f{i + 1}.png", update_at = "1" };
                    var url = command == "weblink" ? $"{Host}/page/help" : "";
                    var function = command == "callback" ? "onFooter()" : "";
                    return new { sort_number = i + 1, enable_flag = 1, image, active_image = image, inactive_image = image, action = new { command, url, function } };
                })
            });
            await CallAsync("Footer/Order?params=" + footer);
            Assert.Equal(6, AppHost.Screen().Count(l => l.Contains("FooterButton " + Host + "/img/f")));

            await AppHost.TapAsync("img/f3.png");
            await AppHost.WaitUntilAsync(() => AppHost.WebView.Url == Host + "/page/help");
            var reloaded = AppHost.LineAsync(l => l.EndsWith(" /page/help 200"));
            await AppHost.TapAsync("img/f2.png");
            await reloaded;
            await AppHost.TapAsync("img/f1.png");
            await AppHost.WaitUntilAsync(() => AppHost.WebView.Url == AppHost.TopUrl);
            var callback = AppHost.LineAsync(l => l == "[webview] javascript: onFooter()");
            await AppHost.TapAsync("img/f5.png");
            await callback;
            await AppHost.TapAsync("img/f4.png");
            await AppHost.WaitUntilAsync(() => AppHost.Shows("SupportMenu"));

            await CallAsync("Footer/Order?params=" + footer.Replace("/img/f1.png", "/img/none.png")); // a missing image: the default one
            Assert.True(AppHost.Shows("FooterButton footer_back.png"));
        }

        [Fact]
        public async Task MoviePausesBgm()
        {
            await AppHost.MemberAsync();
            await PlayBgmAsync();
            var resumed = AppHost.LineAsync(l => l == "[media] start mypage.m4a");
            var from = AppHost.Output.Lines.Count;
            await CallAsync("Movie/Play?params={\"movie_type\":1}");
            await resumed;
            var lines = AppHost.Output.Lines.Skip(from).ToList();
            Assert.InRange(lines.IndexOf("[media] pause mypage.m4a"), 0, lines.IndexOf("[media] start opmv.mp4"));
            Assert.InRange(lines.IndexOf("[media] start opmv.mp4"), 0, lines.IndexOf("[media] start mypage.m4a"));

            // the app sleeps while the movie plays (asleep before the placeholder's 0 ms are up) and resumes: the movie goes on
            await AppHost.RunOnMainAsync(() => new PopupShow { LastShowTime = DateTime.Now }.SaveAsync()); // none on resume
            Task sleep = null;
            var playing = AppHost.LineAsync(l => l == "[media] start opmv.mp4" && (sleep = AppHost.SleepAsync()) != null);
            await CallAsync("Movie/Play?params={\"movie_type\":1}");
            await playing;
            await sleep;
            var movie = AppHost.LineAsync(l => l == "[media] start opmv.mp4");
            resumed = AppHost.LineAsync(l => l == "[media] start mypage.m4a");
            await AppHost.ResumeAsync();
            await movie;
            await resumed;
        }

        [Fact]
        public async Task CacheClear()
        {
            await AppHost.MemberAsync();
            var before = DateTime.Now;
            AppHost.Navigate("appcall://Cache/Clear");
            await AppHost.AnswerAsync("キャッシュ削除した場合", "削除");
            await AppHost.AnswerAsync("削除完了", "OK");
            Assert.True(GameRegistry.UserOption.DeleteCacheDateTime >= before);
        }

        [Fact]
        public async Task SupportMenu()
        {
            await AppHost.MemberAsync();
            await CallAsync("Support/Open");

            try
            {
                await AppHost.TapAsync("icon_bgm_on");
                await AppHost.WaitUntilAsync(() => !GameRegistry.UserOption.IsPermitSound);
                var from = AppHost.Output.Lines.Count;
                await CallAsync("Se/Play?params={\"audioName\":\"tap\"}");
                Assert.DoesNotContain("[media] start tap.m4a", AppHost.Output.Lines.Skip(from));
                await AppHost.TapAsync("icon_bgm_off");
                await AppHost.WaitUntilAsync(() => GameRegistry.UserOption.IsPermitSound);
            }
            finally
            {
                GameRegistry.UserOption.IsPermitSound = true;
            }

            var movie = AppHost.LineAsync(l => l == "[media] start aloneinapp.mp4");
            await AppHost.TapAsync("btn_movie");
            await movie;

            await AppHost.TapAsync("btn_purchase_history");
            await AppHost.WaitUntilAsync(() => AppHost.WebView.Title == "購入履歴" && !AppHost.Shows("SupportMenu"));
        }

        [Fact]
        public async Task LinkApiOpensBrowser()
        {
            await AppHost.MemberAsync();
            var browser = AppHost.LineAsync(l => l == $"[browser] open {Host}/page/help");
            AppHost.Navigate("link:app_control@url=page/help"); // not a URL: an error answer, no crash
            AppHost.Navigate($"link:app_control@url={Host}/page/help");
            await browser;
            Assert.Equal(AppHost.TopUrl, AppHost.WebView.Url);
        }

        [Fact]
        public async Task ConnectionErrorOffersReload()
        {
            await AppHost.MemberAsync();
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            AppHost.Navigate(url);
            await AppHost.WaitUntilAsync(() => UserDialogs.Open?.Contains("通信エラーが発生しました") == true);
            Assert.Null(AppHost.WebView);

            using var site = new HttpListener { Prefixes = { url } }; // the connection is back
            site.Start();
            _ = site.GetContextAsync().ContinueWith(c => Core.Listener.Send(c.Result, 200, "<title>Back</title>"));
            await AppHost.AnswerAsync("通信エラーが発生しました", "Reload");
            await AppHost.WaitUntilAsync(() => AppHost.WebView != null);
        }

        [Fact]
        public async Task PushAlertsOrNotifies()
        {
            await AppHost.MemberAsync();
            await PushServer.Send("上司が呼んでいます");
            await AppHost.AnswerAsync("上司が呼んでいます", "OK");

            await AppHost.RunOnMainAsync(() => new PopupShow { LastShowTime = DateTime.Now }.SaveAsync()); // none on resume
            await AppHost.SleepAsync();
            try
            {
                var notified = AppHost.LineAsync(l => l.StartsWith("[notification]"));
                AppHost.RunOnMain(() => GameRegistry.UserOption.IsPermitNotification = false);
                await PushServer.Send("通知オフ"); // switched off: not posted
                AppHost.RunOnMain(() => GameRegistry.UserOption.IsPermitNotification = true);
                await PushServer.Send("おやすみなさい");
                Assert.Equal("[notification] 上司と2LDK: おやすみなさい", await notified);
            }
            finally
            {
                AppHost.RunOnMain(() => GameRegistry.UserOption.IsPermitNotification = true);
                await AppHost.ResumeAsync();
            }
        }
    }
}
