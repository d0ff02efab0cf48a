using System;
namespace Domain.Config.Message
{
	/// <summary>
	/// アプリバーションアップメッセージ
	/// </summary>
	public class AppUpdateMessage : IConfirmMessage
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

		/// <summary>
		/// キャンセルボタンのテキスト
		/// </summary>
		/// <value>The cancel.</value>
		public string Cancel
		{
			get { return "後で"; }
		}
	}
}
