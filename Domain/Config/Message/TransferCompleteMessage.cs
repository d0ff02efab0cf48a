namespace Domain.Config.Message
{
	/// <summary>
	/// データ引継ぎ成功メッセージ
	/// </summary>
	public class TransferCompleteMessage : IAlertMessage
	{
		/// <summary>
		/// タイトル
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get { return "認証成功"; }
		}

		/// <summary>
		/// メッセージ
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			// Tells the user the game restarts after the data transfer succeeds.
			get { return "データ引継に成功しました。ゲームを再開します。"; }
		}

		/// <summary>
		/// 承諾ボタンのテキスト
		/// </summary>
		/// <value>The accept.</value>
		public string Accept {
			get { return "OK"; }
		}
	}
}
