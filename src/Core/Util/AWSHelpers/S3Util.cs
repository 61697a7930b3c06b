using System.IO;

namespace Core.Util.AWSHelpers
{
    /// <summary>
    /// Stands in for the AWS S3 helper: the bucket is the local folder named by the setting
    /// "S3Folder", and an object's key is its path below that folder.
    /// </summary>
    public class S3Util
    {
        public bool CheckFileExists(string key)
        {
            return File.Exists(Path.Combine(ConfigurationManager.GetAppSetting("S3Folder"), key));
        }
    }
}
