namespace Domain.Config.Message
{
	/// <summary>
	/// キャッシュ削除・完了メッセージ
	/// </summary>
	public class CacheClearCompleteMessage : IAlertMessage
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
			get { return "削除完了"; }
		}

		/// <summary>
		/// メッセージ
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			// Uses a literal \n line break, while several other messages use Environment.NewLine.
			get { return "アプリキャッシュは30日経過後に\n自動的に削除されます。"; }
		}
	}
}
