using System;

namespace Domain.Config.Message
{
	/// <summary>
	/// 初期化確認メッセージ
	/// </summary>
	public class InitializationConfirmationMessage : IConfirmMessage
	{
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
			get { return String.Format("データが初期化されます。{0}本当によろしいですか？", Environment.NewLine); }
		}

		/// <summary>
		/// 承諾ボタンのテキスト
		/// </summary>
		/// <value>The accept.</value>
		public string Accept
		{
			// Accept confirms the data initialization warned of in Message, so YES is the
			// destructive choice.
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
