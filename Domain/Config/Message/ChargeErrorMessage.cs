/*
 * Alert with no title, a generic error text and a single cancel button.
 */
namespace Domain.Config.Message
{
	public class ChargeErrorMessage : IAlertMessage
	{
		public string Title
		{
			get { return string.Empty; }
		}

		public string Message
		{
			get { return "エラーが発生しました。"; }
		}

		public string Accept
		{
			get { return "キャンセル"; }
		}
	}
}
