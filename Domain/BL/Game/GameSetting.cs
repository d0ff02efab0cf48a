/*
 * Stored preference holding the game's top URL and login ID.
 */
namespace Domain.BL.Game
{
    using Core.Extensions;
    using Domain.BL.Preference;
    using System;

    [Preference("GameSetting")]
    public class GameSetting : IPreference<GameSetting>
    {
        public Uri TopUrl { get; set; }

        /// <summary>
        /// アプリIDを付け足したトップのURL
        /// </summary>
        public Uri GetTopUrlWithAppliId()
        {
            // The stored TopUrl is first resolved through app config, then the configured app ID
            // is appended as app_id.
            return Resolver.AppConfig.ResolveTopUrl(TopUrl).AddQueryParameter("app_id", Resolver.AppConfig.AppId);
        }

        public string TorritiaLoginId { get; set; } = string.Empty;
    }
}
