using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Makes the WebBrowser control (Internet Explorer) render pages in IE11 mode for this program:
    /// the exe's FEATURE_BROWSER_EMULATION value under the current user.
    /// </summary>
    public static class WebBrowserHelper
    {
        private const string emulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        /// <summary>For the exe file this program was started from.</summary>
        public static void FixBrowserVersion()
        {
            FixBrowserVersion(AppDomain.CurrentDomain.FriendlyName);
        }

        /// <summary>For the exe named appName (".exe" is added when missing).</summary>
        public static void FixBrowserVersion(string appName)
        {
            if (!appName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                appName += ".exe";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(emulationKey))
                key.SetValue(appName, 11001, RegistryValueKind.DWord);
        }
    }
}
