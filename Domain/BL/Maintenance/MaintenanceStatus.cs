namespace Domain.BL.Maintenance
{
    /// <summary>
    /// メンテナンスの対象を取得する.
    /// </summary>
    public enum MaintenanceStatus
    {
        /// <summary>
        /// メンテナンスなし
        /// </summary>
        None = 0,
        /// <summary>
        /// 全部メンテナンス中
        /// </summary>
        All = 1,
        /// <summary>
        /// Webのみメンテナンス中
        /// </summary>
        Web = 2,
        /// <summary>
        /// HC以外のメンテナンス中
        /// </summary>
        Charge = 3
    }
}
