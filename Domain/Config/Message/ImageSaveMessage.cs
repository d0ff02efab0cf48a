/*
 * Alert with no title and an OK button, reporting that an image was saved.
 */
namespace Domain.Config.Message
{
	public class ImageSaveMessage : IAlertMessage
	{
		public string Title
		{
			get { return string.Empty; }
		}

		public string Accept
		{
			get { return "OK"; }
		}

		public string Message
		{
			get
			{
				return "画像の保存が完了しました。";
			}
		}
	}
}
