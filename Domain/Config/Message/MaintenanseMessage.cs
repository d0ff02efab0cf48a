using System;

namespace Domain.Config.Message
{
    /// <summary>
    /// メンテナンスメッセージ
    /// </summary>
	public class MaintenanseMessage : IAlertMessage
    {
        /// <summary>
        /// 承諾ボタンのテキスト
        /// </summary>
        /// <value>The accept.</value>
        public string Accept
        {
            get { return "OK"; }
        }

        /// <summary>
        /// タイトル
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return "メンテナンスのお知らせ"; }
        }

        /// <summary>
        /// メッセージ
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
			// Unlike most messages here this one has a title; the break comes from
			// Environment.NewLine, so it follows the platform's line ending.
			get { return String.Format("只今メンテナンス中です。{0}しばらく時間をおいてから再度お試しください。", Environment.NewLine); }
        }
    }
}
