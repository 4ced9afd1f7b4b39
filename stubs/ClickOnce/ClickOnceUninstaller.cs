// Stands in for the ClickOnceUninstaller library (Windows), which the program uses at start to remove
// an older ClickOnce installation of itself. Written from the program's callers only: Find looks up the
// application's ClickOnce entry under the current user's Uninstall registry key, Uninstall runs that
// entry's uninstall command and removes the entry. Mono keeps its own registry, so this runs here; the
// Windows command cannot start here, which is logged.
using System;
using System.Diagnostics;
using log4net;
using Microsoft.Win32;

namespace ClickOnceUninstaller
{
    /// <summary>
    /// One ClickOnce entry under HKCU\Software\Microsoft\Windows\CurrentVersion\Uninstall.
    /// </summary>
    public class UninstallInfo
    {
        public const string UninstallKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        public string Key { get; private set; }
        public string DisplayName { get; private set; }
        public string UninstallString { get; private set; }

        /// <summary>
        /// The ClickOnce entry whose DisplayName is appName, or null when nothing is installed under that name.
        /// </summary>
        public static UninstallInfo Find(string appName)
        {
            using (RegistryKey uninstallKey = Registry.CurrentUser.OpenSubKey(UninstallKeyPath))
            {
                if (uninstallKey == null)
                    return null;

                foreach (string name in uninstallKey.GetSubKeyNames())
                {
                    using (RegistryKey appKey = uninstallKey.OpenSubKey(name))
                    {
                        string displayName = appKey.GetValue("DisplayName") as string;
                        string uninstallString = appKey.GetValue("UninstallString") as string;

                        // ClickOnce entries uninstall through dfshim.dll ("rundll32.exe dfshim.dll,ShArpMaintain ...").
                        if (displayName == appName && uninstallString != null &&
                            uninstallString.IndexOf("dfshim.dll", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return new UninstallInfo { Key = name, DisplayName = displayName, UninstallString = uninstallString };
                        }
                    }
                }
            }
            return null;
        }
    }

    public class Uninstaller
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(Uninstaller));

        /// <summary>
        /// Runs the entry's uninstall command and removes the entry. A command that cannot run is logged
        /// and the entry is still removed, so the start-up does not try again at every start.
        /// </summary>
        public void Uninstall(UninstallInfo info)
        {
            // "rundll32.exe dfshim.dll,ShArpMaintain ...": the program, then its arguments.
            int space = info.UninstallString.IndexOf(' ');
            string fileName = space < 0 ? info.UninstallString : info.UninstallString.Substring(0, space);
            string arguments = space < 0 ? string.Empty : info.UninstallString.Substring(space + 1);

            try
            {
                using (Process process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false }))
                {
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat("Could not run the ClickOnce uninstall command '{0}': {1}", info.UninstallString, ex.Message);
            }

            using (RegistryKey uninstallKey = Registry.CurrentUser.OpenSubKey(UninstallInfo.UninstallKeyPath, true))
            {
                uninstallKey.DeleteSubKeyTree(info.Key, false);
            }
            s_log.InfoFormat("Removed the ClickOnce entry '{0}' ({1}).", info.Key, info.DisplayName);
        }
    }
}
