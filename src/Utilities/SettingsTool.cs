using System.Configuration;
using System.Reflection;
using Raltalin.Data;

namespace Raltalin.Utilities
{
    /// <summary>
    /// The program's settings: its name and version, and the appSettings of its own App.config, read from the
    /// program's configuration file whichever process hosts it.
    /// </summary>
    public static class SettingsTool
    {
        private const string ApplicationName = "GarteRo";

        private static string AppSetting(string key)
        {
            var settings = ConfigurationManager.OpenExeConfiguration(typeof(SettingsTool).Assembly.Location).AppSettings.Settings;
            return settings[key] == null ? null : settings[key].Value;
        }

        public static string GetApplicationName()
        {
            return ApplicationName;
        }

        /// <summary>Major and minor number of the program's version, e.g. "1.0".</summary>
        public static string GetMainVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString(2);
        }

        public static string GetApplicationNameAndVersion()
        {
            return ApplicationName + " " + GetMainVersion();
        }

        public static string IsBeta()
        {
            return AppSetting("beta");
        }

        public static string GetDbName()
        {
            return AppSetting("dbname");
        }

        public static string GetDevelopingMode()
        {
            return AppSetting("developingmode");
        }

        public static string DevelopDbPath()
        {
            return AppSetting("developdbpath");
        }

        /// <summary>The path of the data file the program is connected to.</summary>
        public static string GetCurrentDbPath()
        {
            return DataManager.Current.DataFilePath;
        }
    }
}
