namespace Domain.BL.Error
{
    /// <summary>
    /// Ignore is zero, so a default value means continuing without action.
    /// </summary>
    public enum LoadType
    {
        /// <summary>
        /// Load成功かつ継続処理の方向で
        /// </summary>
        Ignore = 0,

        /// <summary>
        /// ローカルのエラーページ
        /// </summary>
        LoadErrorPage = 1,

        /// <summary>
        /// アラートを表示
        /// </summary>
        ShowReloadAlert = 2,
    }
}
