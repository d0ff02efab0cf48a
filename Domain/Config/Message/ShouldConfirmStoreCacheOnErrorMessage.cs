/*
 * Purchase-error confirm dialog saying the extra purchase failed and pointing to the FAQ, with
 * details and close buttons.
 */
namespace Domain.Config.Message
{
	public class ShouldConfirmStoreCacheOnErrorMessage : IConfirmMessage
	{
		public string Title
		{
			get { return "課金エラー"; }
		}

		public string Message
		{
			get { return "追加購入できませんでした。\n【 よくある質問 】をご確認の上、お問い合わせ下さい。"; }
		}

		public string Accept
		{
			get { return "詳細"; }
		}

		public string Cancel
		{
			get { return "閉じる"; }
		}
	}
}
