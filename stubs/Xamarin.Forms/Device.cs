// Stand-in for Xamarin.Forms: Device and DependencyService, served by the platform once Forms.Init has run.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public enum TargetIdiom { Unsupported, Phone, Tablet, Desktop }

    /// <summary>What the platform does for Device.</summary>
    internal interface IPlatformServices
    {
        void BeginInvokeOnMainThread(Action action);

        void OpenUriAction(Uri uri);
    }

    public static class Device
    {
        internal static IPlatformServices PlatformServices;

        static IPlatformServices Services
            => PlatformServices ?? throw new InvalidOperationException("You MUST call Xamarin.Forms.Init(); prior to using it.");

        public static TargetIdiom Idiom { get; internal set; }

        public static void BeginInvokeOnMainThread(Action action) => Services.BeginInvokeOnMainThread(action);

        public static void OpenUri(Uri uri) => Services.OpenUriAction(uri);

        public static T OnPlatform<T>(T iOS, T Android, T WinPhone) => Android;
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public Type Implementor { get; }

        public DependencyAttribute(Type implementorType)
        {
            Implementor = implementorType;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ExportRendererAttribute : Attribute
    {
        public Type Handler { get; }
        public Type Target { get; }

        public ExportRendererAttribute(Type handler, Type target)
        {
            Handler = handler;
            Target = target;
        }
    }

    public static class DependencyService
    {
        static readonly List<Type> types = new List<Type>();
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        internal static void Register(Type implementor)
        {
            lock (types) if (!types.Contains(implementor)) types.Add(implementor);
        }

        public static T Get<T>() where T : class
        {
            lock (types)
            {
                var type = types.Find(typeof(T).IsAssignableFrom);
                if (type == null) return null;
                if (!instances.TryGetValue(type, out var instance)) instances[type] = instance = Activator.CreateInstance(type);
                return (T)instance;
            }
        }
    }
}
