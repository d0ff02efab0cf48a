/*
 * Describes where a resource is downloaded from, its numeric version, and the directory, key,
 * names and path under which it is saved locally.
 */
using System;

namespace Domain.BL.ResourceDownload
{
    public interface IDownloadSetting
    {
        Uri DownloadPath { get; }

        string SaveDirectoryName { get; }

        long Version { get; }

        ResourceKey SaveFileKeyName { get; }

        string FileName { get; }

        string ResourceName { get; }

        string SavePath { get; }

        string FileNameExtension { get; }
    }
}
