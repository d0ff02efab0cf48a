/*
 * Provides the Android values of the shared app config: platform identifiers, the web request path
 * and a Play Store link and package name read from the running application context. It also gives
 * a typed Instance over the base singleton.
 */
using Android.App;

using Domain.Config;

namespace Service.Droid.Config
{
    public class AppConfig : AppConfigBase<AppConfig>
    {
        public override string OsPlatFormIdentifer => "VoltageWebviewAndroid";
        public override string TorritiaWebRequestPath => "android_app";
        public override string OsPlatFormStore => $"market://details?id={Application.Context.PackageName}";
        public override string OsXamarinInsightsAPIKey => "YOUR_XAMARIN_INSIGHTS_API_KEY";

        public override string PlatFormIdJa { get; } = "50";

        public override string PlatFormIdEn { get; } = "54";

        /// <summary>
        /// The cast works only if the base instance was created as an AppConfig.
        /// </summary>
        public new static AppConfig Instance => (AppConfig)AppConfigBase<AppConfig>.Instance;

        public string PackageName => Application.Context.PackageName;

        public AppConfig() : base()
        {
        }
    }
}
