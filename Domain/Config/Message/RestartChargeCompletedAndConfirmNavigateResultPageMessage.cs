/*
 * Confirm dialog shown after purchased items are applied, asking whether to open the result page;
 * its text says that "no" just closes it.
 */
namespace Domain.Config.Message
{
	/// <summary>
	/// 課金再開完了、結果確認ページ遷移確認メッセージ
	/// </summary>
	public class RestartChargeCompletedAndConfirmNavigateResultPageMessage : IConfirmMessage
	{
		public string Title
		{
			get { return string.Empty; }
		}

		public string Message
		{
			get { return "購入済みのアイテムの反映が完了しました。\r\n結果確認ページに遷移しますか？\r\n※「いいえ」でダイアログを閉じます。"; }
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
