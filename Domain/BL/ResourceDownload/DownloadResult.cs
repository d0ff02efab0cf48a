/*
 * Immutable pair of a download setting and the resource status that resulted, both fixed at
 * construction.
 */
using Core;
using Core.Net;

namespace Domain.BL.ResourceDownload
{
	public class DownloadResult
    {
        public ResourceStatus Status { get; }

        public IDownloadSetting Setting { get; }

        public DownloadResult(IDownloadSetting setting,ResourceStatus status)
        {
            Setting = setting;
            Status = status;
        }      
    }
}
