/*
 * Event data reporting whether an image operation succeeded.
 */
namespace Domain.BL.Image {
	public class HandleImageEventArgs
	{
		public bool Success { get; }

		public HandleImageEventArgs(bool success)
		{
			this.Success = success;
		}
	}

}
