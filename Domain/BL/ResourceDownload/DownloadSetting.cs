/*
 * Derives every name used for a download from one absolute file path and a version. For a path
 * ending in "bgm/title.mp3", the directory becomes "bgm", ResourceName "title", the extension
 * "mp3", the key "bgm/title" and SavePath "<local storage>/bgm/title.mp3".
 */
using System;
using System.IO;
using System.Collections.Generic;
using PCLStorage;


namespace Domain.BL.ResourceDownload
{
	class DownloadSetting : IDownloadSetting
    {
        public Uri DownloadPath { get; }

        public string FileName { get; }

        public ResourceKey SaveFileKeyName { get; }

        public string SaveDirectoryName { get; }

        public long Version { get; }

        public string SavePath { get; }

        public string ResourceName { get; }

        public string FileNameExtension { get; }

        string lastDirectoryName;


        public DownloadSetting(string downloadFilePath, long version)
        {
            // The last directory segment serves as save folder, key category and middle part of
            // SavePath.
            lastDirectoryName = Path.GetFileName(Path.GetDirectoryName(downloadFilePath));

            // Uri(string) throws for a relative path, so the path must be absolute.
            DownloadPath = new Uri(downloadFilePath);
            FileName = Path.GetFileName(DownloadPath.LocalPath);

            ResourceName = Path.GetFileNameWithoutExtension(downloadFilePath);
            // Remove(0, 1) drops the leading dot, and it throws when the path has no extension.
            FileNameExtension = Path.GetExtension(downloadFilePath).Remove(0, 1);
            SaveFileKeyName = new ResourceKey(string.Format("{0}/{1}", lastDirectoryName, ResourceName));

            SaveDirectoryName = lastDirectoryName;
            Version = version;

            SavePath = string.Format("{0}/{1}/{2}", FileSystem.Current.LocalStorage.Path, lastDirectoryName, FileName);
        }
    }
}
