using Android.Content;
using Android.Media;
using Android.OS;
using Android.Webkit;

using Domain.BL.User;

namespace Service.Droid.User
{
    /// <summary>
    /// 端末情報
    /// </summary>
    public class DeviceService : DeviceServiceBase
    {
        private readonly Context context;

        public DeviceService(Context context)
        {
            this.context = context;
            this.IsHeadsetPlug = App.GetAudioManager().WiredHeadsetOn;
        }

        protected override string SimOperator => App.TelephonyManager.SimOperator;

        public override string OSVersion => Build.VERSION.Release;

        public override string Locale => App.Configuration.Locale.ToString();

        public override string CountryCode => App.Configuration.Locale.Country;

        public override string Name => Build.Model;

        public override string VID => App.IdentifierKey;

        public override string IdentifierKey => App.IdentifierKey;

        public override int ScreenWidth => App.ScreenWidth;

        public override int ScreenHeight => App.ScreenHeight;

        public override string DefaultUserAgent => WebSettings.GetDefaultUserAgent(this.context);

        /// <summary>
        /// マナーモード (サイレント・バイブ) ならtrue
        /// </summary>
        public override bool IsSilent => App.GetAudioManager().RingerMode != RingerMode.Normal;

        /// <summary>
        /// ヘッドセットの抜き差しの通知 (SoundStatus) で更新する
        /// </summary>
        public override bool IsHeadsetPlug { get; set; }

        public override double WebViewDownSize => 0;

        public override double MovieUpSize => 0;
    }
}
