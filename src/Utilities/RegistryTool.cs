using Microsoft.Win32;

namespace Raltalin.Utilities
{
    public static class RegistryTool
    {
        /// <summary>
        /// The writable key HKCU\Software\Raltalin\application name\main version, the one LicenseForm writes; the
        /// caller closes it.
        /// </summary>
        public static RegistryKey GetApplicationRegistryKey()
        {
            return Registry.CurrentUser.CreateSubKey(@"Software\Raltalin\" + SettingsTool.GetApplicationName() + @"\" + SettingsTool.GetMainVersion());
        }
    }
}
