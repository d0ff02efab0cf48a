using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Domain;
using Domain.BL.Preference;
using Microsoft.Extensions.DependencyInjection;
using Xf.Page.Contents;
using Xf.Page.NonmemberTop;
using Screens = Xamarin.Forms.Platform.Android.Platform;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Boots the app once per test run as the launcher does: App.OnCreate, then the MainLauncher activity, whose first
    /// start-up opens the browser for the ad id and finishes; the browser brings the app back with the ad id
    /// (torritia2ldk://logo?accd=AB12) and start-up ends at the nonmember top. RunOnMain* run test code on the main
    /// looper; the rest acts as a person on the launcher would.
    /// </summary>
    public static class AppHost
    {
        public const string AdId = "AB12";
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);
        static readonly Instrumentation instrumentation = new Instrumentation();
        static bool stopped = true;
        static bool booting;

        public static Activity Activity { get; private set; }

        /// <summary>The page on screen.</summary>
        public static Xamarin.Forms.Page Page => RunOnMain(() => Xamarin.Forms.Application.Current?.MainPage);

        /// <summary>The web view on screen (the topmost).</summary>
        public static Android.Webkit.WebView WebView => RunOnMain(() => Screens.OnScreen<Android.Webkit.WebView>());

        /// <summary>Stops the activity in front and opens the app again (with a start URI, as a link would).</summary>
        public static Task LaunchAsync(string uri = null) => RunOnMainAsync(async () =>
        {
            Stop();
            Activity = new Xf.Droid.MainActivity();
            if (uri != null) Activity.Intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
            instrumentation.CallActivityOnCreate(Activity, null);
            instrumentation.CallActivityOnStart(Activity);
            instrumentation.CallActivityOnResume(Activity);
            stopped = false;
        });

        /// <summary>Opens the app and goes through start-up (production server; logo and attention tapped) to the next page.</summary>
        public static async Task StartUpAsync(string uri = null)
        {
            await LaunchAsync(uri);
            await AnswerAsync("接続する環境", "本番");
            await TapAsync("LogoImage");
            await TapAsync("AttentionImage");
            await WaitUntilAsync(() => !(Page is Xf.Page.StartUp.StartUpPage));
        }

        public static Task SleepAsync() => RunOnMainAsync(async () => Stop());

        public static Task ResumeAsync() => RunOnMainAsync(async () =>
        {
            instrumentation.CallActivityOnRestart(Activity);
            instrumentation.CallActivityOnStart(Activity);
            instrumentation.CallActivityOnResume(Activity);
            stopped = false;
        });

        static void Stop()
        {
            if (stopped) return;
            stopped = true;
            instrumentation.CallActivityOnPause(Activity);
            instrumentation.CallActivityOnStop(Activity);
        }

        /// <summary>The screen as the launcher prints it.</summary>
        public static IList<string> Screen() => RunOnMain(Screens.Describe);

        /// <summary>Whether a line of the screen has the text.</summary>
        public static bool Shows(string text) => Screen().Any(l => l.Contains(text));

        /// <summary>Waits for a view whose line has the text and takes a tap, then taps it.</summary>
        public static async Task TapAsync(string text)
        {
            var number = 0;
            await WaitUntilAsync(() => (number = Screen().ToList().FindIndex(l => l.Contains(text) && l.EndsWith("[tap]")) + 1) > 0);
            RunOnMain(() => Screens.Tap(number));
        }

        /// <summary>Waits for a dialog with the text and answers it with a button's text.</summary>
        public static async Task AnswerAsync(string text, string answer)
        {
            await WaitUntilAsync(() => UserDialogs.Open?.Contains(text) == true);
            RunOnMain(() => UserDialogs.Answer(answer));
        }

        /// <summary>The page on screen navigates, as a link or script would.</summary>
        public static void Navigate(string url) => WebView.NavigateByPage(url);

        public static async Task WaitUntilAsync(Func<bool> condition)
        {
            var deadline = DateTime.Now + Timeout;
            while (!RunOnMain(condition))
            {
                if (DateTime.Now > deadline)
                    throw new TimeoutException($"dialog: {UserDialogs.Open}\n{string.Join("\n", Screen())}");
                await Task.Delay(20);
            }
        }

        /// <summary>A member on the contents page with its top page loaded: start-up (and a new game) when the page on
        /// screen is not a member's contents page at rest; popups are closed.</summary>
        public static async Task MemberAsync()
        {
            if (!RunOnMain(() => Page is ContentsPage && GameRegistry.Player.IsMember && UserDialogs.Open == null && WebView != null)
                || Shows("SupportMenu") || Shows("popup_closebtn"))
            {
                await StartUpAsync();
                await WaitUntilAsync(() => Page is ContentsPage || Page is NonmemberTopPage);
                if (Page is NonmemberTopPage)
                {
                    await TapAsync("btn_game_start");
                    await WaitUntilAsync(() => Page is ContentsPage || UserDialogs.Open != null);
                    if (UserDialogs.Open != null)
                    {
                        await AnswerAsync("データ復旧", "初めからスタート");
                        await AnswerAsync("初期化", "YES");
                    }
                    await WaitUntilAsync(() => Page is ContentsPage);
                }
            }
            else if (WebView?.Url != TopUrl)
            {
                Navigate(TopUrl);
            }
            bool Popup() => Shows("popup_closebtn");
            do
            {
                if (Popup())
                {
                    await TapAsync("popup_closebtn");
                    await WaitUntilAsync(() => !Popup());
                }
                await WaitUntilAsync(() => WebView?.Url is string url && url == TopUrl || Popup());
            } while (Popup());
        }

        /// <summary>A nonmember at the nonmember top: the app's data wiped as start-up does for a nonmember, then start-up.</summary>
        public static async Task NonmemberAsync()
        {
            await RunOnMainAsync(async () =>
            {
                await PreferenceIO.Instance.RemoveAllAsync();
                GameRegistry.Refresh();
            });
            await StartUpAsync();
            await WaitUntilAsync(() => Page is NonmemberTopPage);
        }

        /// <summary>The first matching line printed from now on.</summary>
        public static Task<string> LineAsync(Func<string, bool> match) => Output.WaitForLineAsync(match, Timeout);

        public static Server.GameState ServerState => TestHost.Server.Services.GetRequiredService<Server.GameState>();

        public static Server.ServerSettings ServerSettings => TestHost.Server.Services.GetRequiredService<Server.ServerSettings>();

        /// <summary>The member's top page.</summary>
        public static string TopUrl => RunOnMain(() => GameRegistry.Setting?.GetTopUrlWithAppliId().ToString());

        static readonly Lazy<Service.Droid.App> app = new(Boot);

        public static Service.Droid.App App => app.Value;

        /// <summary>What is printed (Console).</summary>
        public static OutputRecorder Output { get; private set; }

        static Service.Droid.App Boot()
        {
            booting = true;
            Console.SetOut(Output = new OutputRecorder(Console.Out));
            using (var ready = new ManualResetEventSlim())
            {
                new Thread(() => { Looper.PrepareMainLooper(); ready.Set(); Looper.Loop(); }) { Name = "main", IsBackground = true }.Start();
                ready.Wait();
            }
            var booted = Post(async () =>
            {
                var application = new Service.Droid.App(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                instrumentation.CallApplicationOnCreate(application);
                return application;
            }).Result;
            var browser = Output.WaitForLineAsync(l => l.StartsWith("[browser] open http://adv.example/app/getCookie.php"), Timeout);
            LaunchAsync().Wait();
            AnswerAsync("接続する環境", "本番").Wait();
            browser.Wait();
            WaitUntilAsync(() => Activity.IsFinishing).Wait();
            StartUpAsync("torritia2ldk://logo?accd=" + AdId).Wait();
            return booted;
        }

        public static T RunOnMain<T>(Func<T> func) => Looper.MyLooper() == Looper.MainLooper ? func() : Post(async () => func()).Result;

        public static void RunOnMain(Action action) => RunOnMain(() => { action(); return true; });

        public static Task RunOnMainAsync(Func<Task> action) => RunOnMainAsync(async () => { await action(); return true; });

        public static Task<T> RunOnMainAsync<T>(Func<Task<T>> func)
        {
            if (!booting) _ = App;
            return Post(func);
        }

        static Task<T> Post<T>(Func<Task<T>> func)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            new Handler(Looper.MainLooper).Post(async () =>
            {
                try
                {
                    done.SetResult(await func());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }

    /// <summary>The app tests: the app boots before the first of them runs.</summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppCollection.Boot>
    {
        public class Boot
        {
            public Boot() => _ = AppHost.App;
        }
    }

    /// <summary>A thread-safe Console writer that keeps the lines and writes them through.</summary>
    public sealed class OutputRecorder : TextWriter
    {
        readonly TextWriter inner;
        readonly StringBuilder line = new();
        readonly List<string> lines = new();
        readonly List<(Func<string, bool> Match, TaskCompletionSource<string> Found)> waiters = new();

        public OutputRecorder(TextWriter inner)
        {
            this.inner = inner;
        }

        public override Encoding Encoding => inner.Encoding;

        public IReadOnlyList<string> Lines { get { lock (lines) return lines.ToArray(); } }

        public override void Write(char value)
        {
            lock (lines)
            {
                inner.Write(value);
                if (value != '\n')
                {
                    if (value != '\r') line.Append(value);
                    return;
                }
                var text = line.ToString();
                line.Clear();
                lines.Add(text);
                waiters.RemoveAll(w => w.Match(text) && w.Found.TrySetResult(text));
            }
        }

        /// <summary>The first matching line written from now on; TimeoutException when none comes in time.</summary>
        public Task<string> WaitForLineAsync(Func<string, bool> predicate, TimeSpan timeout)
        {
            var found = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (lines) waiters.Add((predicate, found));
            return found.Task.WaitAsync(timeout);
        }
    }
}
