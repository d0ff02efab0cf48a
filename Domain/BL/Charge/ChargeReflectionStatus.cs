namespace Domain.BL.Charge
{
    /// <summary>
    /// Numbering starts at 1, so default(ChargeReflectionStatus) is 0 and matches no named member.
    /// UnknownError sits apart at 9999.
    /// </summary>
    public enum ChargeReflectionStatus
    {
        /// <summary>
        /// 課金成功時反映結果
        /// </summary>
        Success = 1,

        /// <summary>
        /// Storeキャンセル時
        /// </summary>
        Canceled = 2,

        /// <summary>
        /// Storeエラー時
        /// </summary>
        AbnormalEnd = 3,

        /// <summary>
        /// サーバーエラー時
        /// </summary>
        SystemError = 4,

        /// <summary>
        /// アイテム付与済み時
        /// </summary>
        Granted = 5,

        /// <summary>
        /// トークンエラー時
        /// </summary>
        InvalidToken = 6,

        /// <summary>
        /// その他エラー
        /// </summary>
        UnknownError = 9999,
    }
}
