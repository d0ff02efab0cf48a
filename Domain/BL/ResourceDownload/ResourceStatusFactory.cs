/*
 * Maps a download result to a resource status: Success becomes Download, InvalidResponse becomes
 * FileNotFound, and any other result becomes TryStreaming.
 */
using Core.Net;

namespace Domain.BL.ResourceDownload
{
	internal class ResourceStatusFactory
	{
		public ResourceStatus Create(string resourceName, DownloadResultStatus status)
		{
			if (status.Equals(DownloadResultStatus.Success))
			{
				return ResourceStatus.Download;
			}
			if (status.Equals(DownloadResultStatus.InvalidResponse))
			{
				return ResourceStatus.FileNotFound;
			}
			return ResourceStatus.TryStreaming;
		}
	}
}
