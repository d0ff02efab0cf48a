/*
 * Confirm dialog shown when the ID or password is wrong, asking yes or no whether to enter them
 * again.
 */
namespace Domain.Config.Message
{
	/// <summary>
	/// データ引継ぎ失敗メッセージ
	/// </summary>
	public class TransferErrorMessage : IConfirmMessage
	{
		public string Title
		{
			get { return "認証エラー"; }
		}

		public string Message
		{
			get { return "IDまたはパスワードに誤りがあります。再入力しますか？"; }
		}

		public string Accept
		{
			get { return "はい"; }
		}

		public string Cancel
		{
			get { return "いいえ"; }
		}
	}
}
