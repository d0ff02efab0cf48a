using System;

namespace Domain.Config.Support
{
    /// <summary>
    /// サポートコンフィグ
    /// </summary>
    public static class SupportConfig
    {
        /// <summary>
        /// お問い合わせURL
        /// </summary>
        public static readonly Uri ContactUrl = new Uri(Resolver.AppConfig.TorritiaUrl, String.Format("contact/showTopContact?app_id={0}", Resolver.AppConfig.AppId));

        /// <summary>
        /// データ引継ぎURL
        /// </summary>
		public static readonly Uri TransferUrl = new Uri (Resolver.AppConfig.TorritiaUrl, String.Format ("{0}/transferTop?app_id={1}", Resolver.AppConfig.TorritiaWebRequestPath, Resolver.AppConfig.AppId));

        /// <summary>
        /// 動作環境URL
        /// </summary>
        public static readonly Uri DeviceUrl = new Uri(Resolver.AppConfig.TorritiaUrl, String.Format("agreement/listDeviceAvailable?app_id={0}", Resolver.AppConfig.AppId));

        /// <summary>
        /// 利用規約URL
        /// </summary>
        public static readonly Uri AgreementUrl = new Uri(Resolver.AppConfig.TorritiaUrl, String.Format("agreement/showRules?app_id={0}", Resolver.AppConfig.AppId));

        /// <summary>
        /// 特定商取引法URL
        /// </summary>
        public static readonly Uri LicenseUrl = new Uri(Resolver.AppConfig.TorritiaUrl, String.Format("agreement/showCommercialTransaction?app_id={0}", Resolver.AppConfig.AppId));

        /// <summary>
        /// プライバティポリシーURL
        /// </summary>
        public static readonly Uri PrivacyUrl = new Uri(Resolver.AppConfig.TorritiaUrl, String.Format("agreement/showPrivacyPolicy?app_id={0}", Resolver.AppConfig.AppId));

        /// <summary>
        /// ゲーム内履歴URL
        /// </summary>
        public static readonly Uri HistoryUrl = new Uri(Resolver.AppConfig.ContentsUrl, "history/buy");

        /// <summary>
        /// 遊び方URL
        /// </summary>
        public static readonly Uri HowToPlayUrl = new Uri(Resolver.AppConfig.ContentsUrl, "/page/help");
    }
}
