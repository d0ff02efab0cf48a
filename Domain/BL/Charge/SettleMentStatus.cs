namespace Domain.BL.Charge
{
    /// <summary>
    /// Complete is zero, so an unset value reads as Complete.
    /// </summary>
    public enum SettleMentStatus
    {
        /// <summary>
        /// 正常終了時
        /// </summary> 
        Complete = 0,

        /// <summary>
        /// キャンセル時
        /// </summary>
        Canceled = 1,

        /// <summary>
        /// 異常終了時
        /// </summary>
        Error = 2,
    }
}
