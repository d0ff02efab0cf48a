/*
 * Downloads resources only when needed, in two variants: download-only and before use; both return
 * a DownloadResultStatus.
 */
using Core.Net;
using System.Threading.Tasks;

namespace Domain.BL.ResourceDownload
{
    public interface IResourceDownload
    {
        Task<DownloadResultStatus> DownloadIfNeededWhenOnlyDownload();

        Task<DownloadResultStatus> DownloadIfNeededWhenUse();
    }
}
