using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Xunit;

namespace Tests
{
    /// <summary>Boots the app once per test run as the launcher does; RunOnMain* run test code on the main looper.</summary>
    public static class AppHost
    {
        static readonly Lazy<Service.Droid.App> app = new(Boot);

        public static Service.Droid.App App => app.Value;

        /// <summary>What is printed (Console).</summary>
        public static OutputRecorder Output { get; private set; }

        static Service.Droid.App Boot()
        {
            Console.SetOut(Output = new OutputRecorder(Console.Out));
            using (var ready = new ManualResetEventSlim())
            {
                new Thread(() => { Looper.PrepareMainLooper(); ready.Set(); Looper.Loop(); }) { Name = "main", IsBackground = true }.Start();
                ready.Wait();
            }
            return Post(async () =>
            {
                var application = new Service.Droid.App(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                new Instrumentation().CallApplicationOnCreate(application);
                return application;
            }).Result;
        }

        public static T RunOnMain<T>(Func<T> func) => RunOnMainAsync(async () => func()).Result;

        public static Task RunOnMainAsync(Func<Task> action) => RunOnMainAsync(async () => { await action(); return true; });

        public static Task<T> RunOnMainAsync<T>(Func<Task<T>> func)
        {
            _ = App;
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

    [CollectionDefinition("App")]
    public class AppCollection
    {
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
