/*
 * Pairs a stored list's preference file name with the folder name that doubles as its category
 * key.
 */
namespace Domain.BL.ResourceDownload
{
    class ResourceListSetting
    {
        public string PriferenceFileName { get; }
        public string FolderName { get; }

        public ResourceListSetting(string fileName, string folderName)
        {
            PriferenceFileName = fileName;
            FolderName = folderName;
        }
    }
}
