/*
 * Compares the running assembly's version with a remote version file and, when an update is
 * required, warns the user, downloads it to the Helper.FileRoot() folder, applies it with
 * relaunch, and shuts down CefSharp and the application. Other outcomes either show a warning or
 * record the time of the check, and a taskbar notice can report that nothing was installed. Static
 * helpers carry user settings across version changes, remove a prior ClickOnce install found by
 * app name, and save the last-check timestamp, all through the shared Properties.Settings.Default
 * store.
 */
using JalbeLio.Properties;
using log4net;
using Solravik.AutoUpdater;
using System;
using System.Windows.Forms;

using System.Reflection;
using System.Net.NetworkInformation;
using System.Net;

namespace JalbeLio
{
    public class UpdateChecker
    {
        // ----------------------------------------------------------------------
        private static readonly ILog s_log = LogManager.GetLogger(typeof(UpdateChecker));

        // ----------------------------------------------------------------------
        //Update a program
        public void CheckForUpdates(bool displayTaskBarNotification)
        {
            bool updateAvailable = false;
            // filesInUse and relaunch stay true and are passed straight to the Updater;
            // updateAvailable turns true only in the Required branch, which stops the closing
            // notification from showing.
            bool filesInUse = true;
            bool relaunch = true;

            s_log.Debug("Checking for application updates.");

            // Sets the process-wide protocol to TLS 1.2 before any request, replacing whatever was
            // configured, so every later ServicePointManager-based connection uses it too.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            //check for network connection
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // The Updater compares this running version with the one published at the URL
                // taken from settings.
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                String url = Properties.Settings.Default.VersionXmlUrl;

                Updater updater = new Updater();

                UpdateStatus status = updater.CheckForUpdate(url, version, filesInUse);

                if (status == UpdateStatus.Required)
                {
                    updateAvailable = true;
                    s_log.Debug("An application update is available.");

                    MessageBox.Show("This application has detected an available update." +
                        "The application will now install the update and restart.", 
                        "JalbeLio Update Available", MessageBoxButtons.OK, MessageBoxIcon.Information);


                    s_log.Debug("Updating the application.");

                    // update the main app
                    if (updater.DownloadUpdate(Helper.FileRoot()) == "Success")
                    {
                        s_log.Debug("Finished downloading update. Restarting.");

                        // save timestamp
                        SaveSoftwareUpdateCheckTimestamp();

                        // restart
                        updater.ApplyUpdate(relaunch);
                        // CefSharp is shut down before exiting; the failure branch does the same
                        // before Environment.Exit(0).
                        CefSharp.Cef.Shutdown();
                        Application.Exit();
                    }
                    else
                    {
                        s_log.Error("The JalbeLio Application failed to download the update");

                        MessageBox.Show("The JalbeLio Application failed to download the update. " +
                            "Please contact DALLETEC Support Team for further assistance.", "JalbeLio",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                        CefSharp.Cef.Shutdown();
                        Environment.Exit(0);
                    }
                }
                else if (updater.ProgramUpdateStatus == UpdateStatus.Offline)
                {
                    s_log.Error("JalbeLio Application failed to update - no version found!");

                    MessageBox.Show("Failed to download update.", "JalbeLio", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    s_log.Error("No updates found.");
                    SaveSoftwareUpdateCheckTimestamp();
                }
            }
            else
            {
                s_log.Error("Update failed: No network connection detected!");
                // Even without a network the check is recorded as done.
                SaveSoftwareUpdateCheckTimestamp();
            }

            // show a notification indicating there are no updates
            if (displayTaskBarNotification == true && updateAvailable == false)
            {
                TaskbarNotifier notification = new TaskbarNotifier();
                notification.Show("JalbeLio", "No updates available.");
                s_log.Debug("No application or Flash updates found.");
            }
        }

        // ----------------------------------------------------------------------
        public static void UpgradeUserSettings()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            string currentVersion = version.ToString();

            if (Properties.Settings.Default.ApplicationVersion != version.ToString())
            {
                s_log.DebugFormat("Application version changed from {0} to {1}. Upgrading user settings", Properties.Settings.Default.ApplicationVersion, version);

                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.ApplicationVersion = currentVersion;
                Properties.Settings.Default.Save();
            }
        }

        // ----------------------------------------------------------------------
        //Remove ClickOnce installation
        public static void RemoveClickOnce()
        {
            ClickOnceUninstaller.UninstallInfo oldVersions =
                    ClickOnceUninstaller.UninstallInfo.Find(Properties.Settings.Default.AppName);

            // A null result from Find is taken to mean no matching install, and nothing is
            // uninstalled.
            if (oldVersions != null)
            {
                ClickOnceUninstaller.Uninstaller uninstaller = new ClickOnceUninstaller.Uninstaller();
                uninstaller.Uninstall(oldVersions);
            }
        }

        // ----------------------------------------------------------------------
        private static void SaveSoftwareUpdateCheckTimestamp()
        {
            // Stores local time from DateTime.Now; Save writes it at once along with any other
            // pending settings changes.
            Properties.Settings.Default.last_software_update = DateTime.Now;
            Properties.Settings.Default.Save();
        }
    }
}
