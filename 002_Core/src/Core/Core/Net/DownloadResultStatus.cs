namespace Core.Net
{
	public enum DownloadResultStatus
	{
		Success = 0,
		FileNotFound = 1,
		Error = 2
	}
}
