/*
 * Error alert saying there was no data to restore, with a close button.
 */
namespace Domain.Config.Message
{
	public class RestoreErrorMessage : IAlertMessage
	{
		public string Title
		{
			get { return "エラー"; }
		}

		public string Message
		{
			get { return "復旧するデータは\nありませんでした。"; }
		}

		public string Accept
		{
			get { return "閉じる"; }
		}
	}
}
