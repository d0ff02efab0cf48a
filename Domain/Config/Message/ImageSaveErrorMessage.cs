/*
 * Alert with no title and an OK button, reporting that saving an image failed.
 */
namespace Domain.Config.Message
{
	public class ImageSaveErrorMessage : IAlertMessage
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
				return "画像の保存に失敗しました。";
			}
		}
	}
}
