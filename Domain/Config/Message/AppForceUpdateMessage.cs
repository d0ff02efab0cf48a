using System;

namespace Domain.Config.Message
{
	/// <summary>
	/// アプリバーションアップメッセージ( 強制遷移 )
	/// </summary>
	public class AppForceUpdateMessage : IAlertMessage
	{
		/// <summary>
		/// タイトル
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get { return "アップデートがあります。"; }
		}

		/// <summary>
		/// メッセージ
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			get { return String.Format("{0}が新しくなりました。アップデートしてください。", AppSettings.AppFullTitle); }
		}

		/// <summary>
		/// 承諾ボタンのテキスト
		/// </summary>
		/// <value>The accept.</value>
		public string Accept
		{
			get { return "アップデート"; }
		}
	}
}
