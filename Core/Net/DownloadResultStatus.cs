/*
 * Reports the outcome of a download: success, an invalid response, or an error.
 */
namespace Core.Net
{
	public enum DownloadResultStatus
	{
		Success = 0,
		InvalidResponse = 1,
		Error = 2
	}
}
