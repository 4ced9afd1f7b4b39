using System.Windows.Forms;
using Microsoft.Win32;

namespace JalbeLio
{
    /// <summary>
    /// Starts the program when the user signs in: a value for it under the current user's Run key.
    /// </summary>
    public static class StartOnBoot
    {
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(StartOnBoot));
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// Adds or removes the Run entry. keepSetting is true only from the tray menu: the choice is then
        /// kept in startup_shortcut. At exit the entry is removed without touching that choice.
        /// </summary>
        public static void AutoStart(bool startOnBoot, bool keepSetting)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                if (startOnBoot)
                {
                    key.SetValue(Properties.Settings.Default.AppName, "\"" + Application.ExecutablePath + "\"");
                }
                else
                {
                    key.DeleteValue(Properties.Settings.Default.AppName, false);
                }
            }
            s_log.DebugFormat("Start on boot set to {0}", startOnBoot);

            if (keepSetting)
            {
                Properties.Settings.Default.startup_shortcut = startOnBoot;
                Properties.Settings.Default.Save();
            }
        }
    }
}
