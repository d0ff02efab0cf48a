/*
 * Stored per-user preference with the membership flag, SNS ID and last start time, plus a builder
 * for the app's user agent string. SetMemberStatus copies the flag from a MemberStatus, and
 * GetUserAgent combines device and app info read from Resolver with this user's SnsId.
 */
namespace Domain.BL.Game
{
    using Core.Extensions;
    using Domain.BL.Preference;
    using Domain.Config;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xamarin.Forms;
    using Domain.BL.Member;

    [Preference("UserBaseInfo")]
    public class User : IPreference<User>
    {
        public bool IsMember { get; private set; }

        /// <summary>
        /// 会員状態を更新する
        /// </summary>
        /// <param name="memberStatus">The member status.</param>
        public void SetMemberStatus(MemberStatus memberStatus)
        {
            IsMember = memberStatus.IsMember;
        }

        /// <summary>
        /// ゲームのデフォルトユーザエージェントにSNSIDなどを付け足したユーザエージェント
        /// </summary>
        /// <returns>ユーザエージェントの文字列</returns>
        public string GetUserAgent()
        {
            string defaultUserAgent = Resolver.Device.DefaultUserAgent;
            IAppConfig appConfig = Resolver.AppConfig;
            // Device.OnPlatform picks by platform: iOS gets the full app version, Android only the
            // major number, and Windows Phone an empty string, which the filter below drops.
            var infoDictionary = new Dictionary<string, string> {
                // placeholderがbaseverでないとエラーがでる公式から問い合わせているとのこと
                { appConfig.OsPlatFormIdentifer, Device.OnPlatform(Resolver.AppliInfo.Version.ToString(), Resolver.AppliInfo.Version.Major.ToString(), string.Empty) },
                { "DeviceName", Resolver.Device.Name },
                { "DeviceType", Device.Idiom == TargetIdiom.Tablet ? "Tablet" : "Mobile" },
                { "TelService", Resolver.Device.TelephoneService },
                { "OpensocialOwenerId", this.SnsId},
                { "AppId", appConfig.AppId },
                // ロケール
                { "Locale", Resolver.Device.Locale },
                // 国コード
                { "CountryCode", Resolver.Device.CountryCode }
            };

            // Pairs with a null or empty value are left out, so a user with no SnsId gets no
            // OpensocialOwenerId entry. Each kept pair becomes " Key/Value;", e.g. "
            // DeviceType/Tablet;", and the pieces are joined with a space.
            string userInfo = infoDictionary
                .Where(x => !string.IsNullOrEmpty(x.Value))
                .Select(x => string.Format(" {0}/{1};", x.Key, x.Value))
                .JoinString(" ");
            // Result shape: the default agent, a space, the OS version, then the pairs in
            // parentheses.
            return string.Format("{0} {1} ({2})", defaultUserAgent, Resolver.Device.OSVersion, userInfo);
        }

        /// <summary>
        /// 最後にアプリを起動した時刻を記録したい（オンライン・オフラインの判定に用いる）
        /// </summary>
        public String AppStartTime { get; set; } = String.Empty;

        /// <summary>
        /// プレイヤーのID（TorritiaサーバーではSNSIDと呼んでいた）
        /// </summary>
        public String SnsId { get; set; } = "";
    }
}
