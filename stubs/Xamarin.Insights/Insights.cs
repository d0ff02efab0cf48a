// Stand-in for Xamarin.Insights (crash reporting): a plain stand-in that prints each identify and report.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin
{
    public static class Insights
    {
        public enum Severity { Warning, Error, Critical }

        public static bool IsInitialized { get; private set; }

        /// <param name="appContext">the Android application context (not used by the stand-in)</param>
        public static void Initialize(string apiKey, object appContext, bool ensureStartup = true)
        {
            IsInitialized = !string.IsNullOrWhiteSpace(apiKey);
        }

        public static void Identify(string uid, IDictionary<string, string> table)
            => Console.WriteLine($"[insights] identify {uid} {string.Join(" ", table.Select(kv => kv.Key + "=" + kv.Value))}");

        public static void Report(Exception exception, Severity warningLevel)
            => Console.WriteLine($"[insights] report {warningLevel}: {exception.GetType().Name}: {exception.Message}");
    }
}
