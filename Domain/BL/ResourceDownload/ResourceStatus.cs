/*
 * Lists three resource states, covering downloading, a missing file and a streaming attempt.
 */
namespace Domain.BL.ResourceDownload
{
    public enum ResourceStatus
    {
        Download = 0,
        FileNotFound = 1,
        TryStreaming = 2
    }
}
