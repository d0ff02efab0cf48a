namespace Domain.Config.Message
{
	/// <summary>
	/// ボタン利用不可メッセージ
	/// </summary>
	public class ButtonDisabledErrorMessage : IAlertMessage
	{
		/// <summary>
		/// タイトル
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			// Title is empty; the message and the OK button text carry all the content.
			get { return string.Empty; }
		}

		/// <summary>
		/// 承諾ボタンのテキスト
		/// </summary>
		/// <value>The accept.</value>
		public string Accept
		{
			get { return "OK"; }
		}

		/// <summary>
		/// メッセージ
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			get { return "現在このボタンはご利用できません。"; }
		}
	}
}
