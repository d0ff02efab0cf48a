// Stand-in for Mono.Android: the main looper (the UI thread), handlers, bundles, binders, the build and the storage.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        [ThreadStatic] static Looper current;
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; private set; }

        public static Looper MyLooper() => current;

        public static void Prepare()
        {
            current = new Looper { Thread = Thread.CurrentThread };
        }

        public static void PrepareMainLooper()
        {
            Prepare();
            MainLooper = current;
        }

        /// <summary>Runs the queued messages on this thread until Quit; awaits resume on it.</summary>
        public static void Loop()
        {
            var looper = current;
            SynchronizationContext.SetSynchronizationContext(new LooperContext(looper));
            foreach (var action in looper.queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    if (Runtime.AndroidEnvironment.Raise(e)) continue;
                    Console.WriteLine($"[android] FATAL EXCEPTION: {e}");
                    looper.Quit();
                }
            }
        }

        public void Quit() => queue.CompleteAdding();

        internal void Post(Action action)
        {
            if (!queue.IsAddingCompleted) queue.Add(action);
        }

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper looper;

            public LooperContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == looper.Thread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    looper.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            looper.Post(action);
            return true;
        }
    }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => values[key] = value;
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
        public int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public IList<string> GetStringArrayList(string key) => values.TryGetValue(key, out var v) ? v as IList<string> : null;
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public ICollection<string> KeySet() => values.Keys;
        public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
        public void PutParcelable(string key, Java.Lang.Object value) => values[key] = value;
        public Java.Lang.Object GetParcelable(string key) => Get(key) as Java.Lang.Object;
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    /// <summary>The shared storage ("sdcard") lives in the device folder.</summary>
    public static class Environment
    {
        public static string DirectoryPictures => "Pictures";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
            => new Java.IO.File(Android.Device.Folder(System.IO.Path.Combine("sdcard", type)));
    }

    public enum BuildVersionCodes { Kitkat = 19, Lollipop = 21, M = 23, N = 24 }

    /// <summary>The stand-in device's hardware and system.</summary>
    public static class Build
    {
        public static readonly string Model = "2LDK Stand-in";

        public static class VERSION
        {
            public static readonly string Release = "7.0";
            public static readonly BuildVersionCodes SdkInt = BuildVersionCodes.N;
        }
    }
}
