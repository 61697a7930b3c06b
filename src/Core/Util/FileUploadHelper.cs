using System.Collections.Generic;
using System.IO;
using Dallanix;

namespace Core.Util
{
    /// <summary>
    /// Stands in for the upload helper that saved files to AWS S3. Uploaded files wait in the
    /// folder named by the setting "TempUploadFolder", under the same path prefix they will get in
    /// storage; the storage is the local folder named by the setting "S3Folder" (see
    /// AWSHelpers.S3Util), where an object's key is its path below that folder.
    /// </summary>
    public static class FileUploadHelper
    {
        public class UploadedFileInfo
        {
            public string FileName { get; set; }

            public string OriginalName { get; set; }

            public MediaTypes MediaType { get; set; }

            public bool DoRemove { get; set; }
        }

        /// <summary>
        /// Storage keys are PathPrefix + sub path + file name, one copy per sub path.
        /// </summary>
        public class FileUploadSettings
        {
            public FileUploadSettings()
            {
                SubPaths = new Dictionary<string, UploadConfiguration>();
            }

            public string PathPrefix { get; set; }

            public Dictionary<string, UploadConfiguration> SubPaths { get; set; }
        }

        public class UploadConfiguration
        {
        }

        /// <summary>
        /// Copies each file from the temp folder (PathPrefix + file name) to storage, once under
        /// every sub path.
        /// </summary>
        public static void SaveUploadedFile(List<UploadedFileInfo> files, FileUploadSettings settings)
        {
            string tempFolder = ConfigurationManager.GetAppSetting("TempUploadFolder");
            string storageFolder = ConfigurationManager.GetAppSetting("S3Folder");
            foreach (var file in files)
            {
                string source = Path.Combine(tempFolder, settings.PathPrefix + file.FileName);
                foreach (var subPath in settings.SubPaths)
                {
                    string target = Path.Combine(storageFolder, settings.PathPrefix + subPath.Key + file.FileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(source, target, true);
                }
            }
        }

        /// <summary>
        /// Deletes each file from storage, under every sub path: the keys SaveUploadedFile wrote.
        /// </summary>
        public static void DeleteUploadedFile(List<UploadedFileInfo> files, FileUploadSettings settings)
        {
            string storageFolder = ConfigurationManager.GetAppSetting("S3Folder");
            foreach (var file in files)
            {
                foreach (var subPath in settings.SubPaths)
                {
                    File.Delete(Path.Combine(storageFolder, settings.PathPrefix + subPath.Key + file.FileName));
                }
            }
        }

        /// <summary>
        /// Deletes every temp file under the path prefix.
        /// </summary>
        public static void ClearTempFiles(string pathPrefix)
        {
            string folder = Path.Combine(ConfigurationManager.GetAppSetting("TempUploadFolder"), pathPrefix);
            if (Directory.Exists(folder))
            {
                foreach (var file in Directory.GetFiles(folder))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Image for the usual image extensions, otherwise Unknow.
        /// </summary>
        public static MediaTypes getMediaType(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".gif":
                case ".bmp":
                    return MediaTypes.Image;
                default:
                    return MediaTypes.Unknow;
            }
        }
    }
}
