using System;
namespace Domain.Config.Message
{
	/// <summary>
	/// キャッシュ削除確認メッセージ
	/// </summary>
	public class CacheClearMessage : IConfirmMessage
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
			// Both placeholders receive Environment.NewLine, so the text breaks after the first
			// sentence and again mid-sentence.
			get { return String.Format("キャッシュ削除した場合。{0}一時的にページの読み込みに{1}時間がかかることがございます。", Environment.NewLine, Environment.NewLine); }
		}

		/// <summary>
		/// 承諾ボタンのテキスト
		/// </summary>
		/// <value>The accept.</value>
		public string Accept
		{
			get { return "削除"; }
		}

		/// <summary>
		/// キャンセルボタンのテキスト
		/// </summary>
		/// <value>The cancel.</value>
		public string Cancel
		{
			get { return "キャンセル"; }
		}
	}
}
