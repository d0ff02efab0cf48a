// The launcher: does Android's part and no more. It starts the app as Android would (the [Application] class and
// its OnCreate, then the MainLauncher activity with an optional start URI), then passes the user's lines to it:
//   screen | tap N | back | url URL | sleep | resume | push TEXT | quit   (while a dialog is open, a line answers it)
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;

namespace Launcher
{
    static class Program
    {
        static readonly Instrumentation instrumentation = new Instrumentation();
        static Activity activity;
        static bool sleeping;

        static int Main(string[] args)
        {
            // Android reads the app's classes from its package: here, the assemblies beside the launcher.
            var types = Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                .SelectMany(path => { try { return Assembly.LoadFrom(path).GetTypes(); } catch (Exception) { return Type.EmptyTypes; } })
                .ToList();
            var applicationType = types.Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var activityType = types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

            using (var ready = new ManualResetEventSlim())
            {
                var main = new Thread(() => { Looper.PrepareMainLooper(); ready.Set(); Looper.Loop(); }) { Name = "main", IsBackground = true };
                main.Start();
                ready.Wait();
            }

            var started = Run(() =>
            {
                var app = (Application)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                instrumentation.CallApplicationOnCreate(app);
                activity = (Activity)Activator.CreateInstance(activityType);
                if (args.Length > 0) activity.Intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(args[0]));
                instrumentation.CallActivityOnCreate(activity, null);
                instrumentation.CallActivityOnStart(activity);
                instrumentation.CallActivityOnResume(activity);
            });
            if (!started) return 1;

            // The app's activity may finish itself (e.g. after opening the browser): then the launcher ends too.
            new Thread(() =>
            {
                while (!activity.IsFinishing) Thread.Sleep(100);
                System.Environment.Exit(Run(Stop) ? 0 : 1);
            }) { IsBackground = true }.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Run(() => Handle(line.Trim()))) return 1;
                if (line.Trim() == "quit") break;
            }
            return Run(Stop) ? 0 : 1;
        }

        /// <summary>Runs the action on the main looper and waits for it; false when the app has crashed.</summary>
        static bool Run(Action action)
        {
            var threw = false;
            using (var done = new ManualResetEventSlim())
            {
                new Handler(Looper.MainLooper).Post(() => { try { action(); } catch { threw = true; throw; } finally { done.Set(); } });
                while (!done.Wait(100))
                {
                    if (!Looper.MainLooper.Thread.IsAlive) return false;
                }
                // An action that threw ends the main looper, unless the app's handler takes the error.
                return !(threw && Looper.MainLooper.Thread.Join(1000));
            }
        }

        static void Handle(string line)
        {
            if (Acr.UserDialogs.UserDialogs.Answer(line)) return;
            var command = line.Split(new[] { ' ' }, 2);
            var argument = command.Length > 1 ? command[1].Trim() : string.Empty;
            switch (command[0])
            {
                case "screen":
                    foreach (var text in Platform.Describe()) Console.WriteLine(text);
                    break;
                case "tap":
                    if (!int.TryParse(argument, out var number) || !Platform.Tap(number)) Console.WriteLine($"nothing to tap at {argument}");
                    break;
                case "back":
                    activity.OnBackPressed();
                    break;
                case "url":
                    var webView = Platform.OnScreen<Android.Webkit.WebView>();
                    if (webView == null) Console.WriteLine("no web view on screen");
                    else webView.NavigateByPage(argument);
                    break;
                case "sleep":
                    Stop();
                    break;
                case "resume":
                    if (!sleeping) break;
                    sleeping = false;
                    instrumentation.CallActivityOnRestart(activity);
                    instrumentation.CallActivityOnStart(activity);
                    instrumentation.CallActivityOnResume(activity);
                    break;
                case "push":
                    Android.Gms.Gcm.PushServer.Send(argument);
                    break;
                case "quit":
                case "":
                    break;
                default:
                    Console.WriteLine("commands: screen, tap N, back, url URL, sleep, resume, push TEXT, quit");
                    break;
            }
        }

        static void Stop()
        {
            if (sleeping) return;
            sleeping = true;
            instrumentation.CallActivityOnPause(activity);
            instrumentation.CallActivityOnStop(activity);
        }
    }
}
