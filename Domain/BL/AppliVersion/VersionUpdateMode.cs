namespace Domain.BL.AppliVersion
{
    /// <summary>
    /// アプリ版更新タイプを表すクラス.
    /// </summary>
    public enum VersionUpdateMode
    {
        /// <summary>
        /// 強制アップデートを表します.
        /// </summary>
        Force = 1,

        /// <summary>
        /// 任意アップデートを表します.
        /// </summary>
        Optional = 2,

        /// <summary>
        /// アップデート無しを表します.
        /// </summary>
        NoUpdate = 99
    }
}
