using System;

namespace Domain.Config.Message
{
	public class RestoreConfirmationMessage : IConfirmMessage
	{
		/// <summary>
		/// タイトル
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// メッセージ
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			// One platform line break splits the notice from the question; YES and NO answer it.
			get { return String.Format("データを復旧します。{0}よろしいですか？", Environment.NewLine); }
		}

		/// <summary>
		/// 承諾ボタンのテキスト
		/// </summary>
		/// <value>The accept.</value>
		public string Accept
		{
			get { return "YES"; }
		}

		/// <summary>
		/// キャンセルボタンのテキスト
		/// </summary>
		/// <value>The cancel.</value>
		public string Cancel
		{
			get { return "NO"; }
		}
	}
}
