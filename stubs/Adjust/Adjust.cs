// Stand-in for the Adjust SDK (Com.Adjust.Sdk): each call the app makes is printed as "[adjust] ...".
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;

namespace Com.Adjust.Sdk
{
    public class AdjustConfig
    {
        public const string EnvironmentProduction = "production";

        public AdjustConfig(Context context, string appToken, string environment)
        {
            AppToken = appToken;
            Environment = environment;
        }

        internal string AppToken { get; }
        internal string Environment { get; }
    }

    public class AdjustEvent
    {
        readonly List<KeyValuePair<string, string>> callbackParameters = new List<KeyValuePair<string, string>>();
        string revenue;

        public AdjustEvent(string eventToken)
        {
            EventToken = eventToken;
        }

        internal string EventToken { get; }

        public void AddCallbackParameter(string key, string value) => callbackParameters.Add(new KeyValuePair<string, string>(key, value));

        public void SetRevenue(double revenue, string currency) => this.revenue = $" revenue={revenue.ToString(CultureInfo.InvariantCulture)} {currency}";

        public override string ToString()
            => EventToken + revenue + string.Concat(callbackParameters.Select(p => $" {p.Key}={p.Value}"));
    }

    public static class Adjust
    {
        public static void OnCreate(AdjustConfig config) => global::Android.Device.Print("adjust", $"start {config.AppToken} ({config.Environment})");

        public static void TrackEvent(AdjustEvent adjustEvent) => global::Android.Device.Print("adjust", $"event {adjustEvent}");

        public static void OnResume() => global::Android.Device.Print("adjust", "resume");

        public static void OnPause() => global::Android.Device.Print("adjust", "pause");

        public static void AppWillOpenUrl(global::Android.Net.Uri url) => global::Android.Device.Print("adjust", $"open {url}");
    }
}
