namespace Domain.Config.Message
{
	/// <summary>
	/// WebView再読み込みメッセージ
	/// </summary>
	public class WebviewReloadMessage : IAlertMessage
	{
		/// <summary>
		/// タイトル
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get { return "通信エラー"; }
		}

		/// <summary>
		/// メッセージ
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			get { return string.Format("通信エラーが発生しました。{0}電波のいいところで再度お試しください。", System.Environment.NewLine); }
		}

		/// <summary>
		/// 承諾ボタンのテキスト
		/// </summary>
		/// <value>The accept.</value>
		public string Accept
		{
			get
			{
				// Same text as CommunicationErrorMessage, but the button reads Reload, in English,
				// instead of a retry label.
				return "Reload";
			}
		}
	}
}
