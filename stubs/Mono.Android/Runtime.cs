// Stand-in for Mono.Android: Java objects, the runtime and the device folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class IllegalStateException : Exception
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public Exception Exception { get; }
        public bool Handled { get; set; }

        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>The runtime's handling of an exception nothing caught; false when the app should crash.</summary>
        internal static bool Raise(Exception e)
        {
            var args = new RaiseThrowableEventArgs(e);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }
}

namespace Android
{
    /// <summary>The stand-in device: its folder and what a person would see or hear.</summary>
    internal static class Device
    {
        /// <summary>$DEVICE_DIR, or &lt;temp&gt;/2ldk-device.</summary>
        public static string Folder(string name)
        {
            var root = System.Environment.GetEnvironmentVariable("DEVICE_DIR") ?? Path.Combine(Path.GetTempPath(), "2ldk-device");
            var path = Path.Combine(root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>One line for what a person would see or hear, e.g. "[media] start a.m4a".</summary>
        public static void Print(string what, string text)
        {
            Console.WriteLine($"[{what}] {text}");
        }

        /// <summary>The app's classes of this kind declared with this attribute (as the manifest lists them).</summary>
        public static IEnumerable<Type> Declared(Type kind, Type attribute)
            => AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == "Mono.Android"))
                .SelectMany(a =>
                {
                    try
                    {
                        return a.GetTypes();
                    }
                    catch (System.Reflection.ReflectionTypeLoadException e)
                    {
                        return e.Types.Where(t => t != null).ToArray();
                    }
                })
                .Where(t => !t.IsAbstract && kind.IsAssignableFrom(t) && t.IsDefined(attribute, false));
    }
}
