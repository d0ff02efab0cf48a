namespace Domain.BL.Log
{
    /// <summary>
    /// ログを出力するためのクラス
    /// </summary>
    public interface ILogging
    {
        /// <summary>
        /// Debugログ
        /// </summary>
        /// <param name="tag">イベントタグ</param>
        /// <param name="message">ログメッセージ</param>
        void Debug(string tag, string message);

        /// <summary>
        /// Infoログ
        /// </summary>
        /// <param name="tag">イベントタグ</param>
        /// <param name="message">ログメッセージ</param>
        void Info(string tag, string message);

        /// <summary>
        /// Warnログ
        /// </summary>
        /// <param name="tag">イベントタグ</param>
        /// <param name="message">ログメッセージ</param>
        void Warn(string tag, string message);

        /// <summary>
        /// Errorログ
        /// </summary>
        /// <param name="tag">イベントタグ</param>
        /// <param name="message">ログメッセージ</param>
        void Error(string tag, string message);
    }
}
