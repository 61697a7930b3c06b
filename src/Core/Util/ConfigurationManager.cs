/*
 * A thin reader of appSettings. GetIntegerAppSetting uses int.Parse, so a missing or non-numeric
 * value throws.
 */
namespace Core.Util
{
    /// <summary>
    /// Reads the application's appSettings.
    /// </summary>
    public static class ConfigurationManager
    {
        public static string GetAppSetting(string key)
        {
            return System.Configuration.ConfigurationManager.AppSettings[key];
        }

        public static int GetIntegerAppSetting(string key)
        {
            return int.Parse(GetAppSetting(key));
        }
    }
}
