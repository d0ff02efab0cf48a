namespace Domain.BL.Member
{
    using Newtonsoft.Json;

    /// <summary>
    /// Implements IPlayData so GameRegistry.SavePlayDataAsync accepts it. With no JsonProperty
    /// names, keys bind by property name.
    /// </summary>
    public class CreateMemberResponse : IPlayData
    {
        /// <summary>
        /// コンテンツビューに最初に表示すべきURL
        /// WebviewにセットするとコンテンツビューにWebPageを表示する
        /// </summary>
        public string TopUrl { get; set; }
        /// <summary>
        /// プレイヤーのID
        /// NATIVEではユーザーエージェントにこの値が必要
        /// </summary>
        public string SnsId { get; set; }
        /// <summary>
        /// プレイヤーのログインID
        /// ネイティブからwebviewにCookieとしてセットする用に使う
        /// </summary>
        public string LoginId { get; set; }
    }
}
