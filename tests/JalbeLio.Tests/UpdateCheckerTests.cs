/*
 * Tests UpdateChecker against the real settings and the current user's registry. The first test
 * points the version feed at an address that cannot answer, runs a manual check, and checks the
 * failure message, the single notice window left open and the unchanged last-update date; the feed
 * address is restored in a finally block. The second writes two uninstall entries with the same
 * display name, one with a ClickOnce maintenance command and one MSI, and checks that
 * RemoveClickOnce deletes only the first. Both entries are removed again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace JalbeLio.Tests
{
    /// <summary>
    /// Software update from the program and the old ClickOnce install removed at start.
    /// </summary>
    [Collection("backend")]
    public class UpdateCheckerTests
    {
        /// <summary>
        /// Per-user uninstall key under HKEY_CURRENT_USER.
        /// </summary>
        private const string UninstallPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        public UpdateCheckerTests(BackendFixture backend)
        {
        }

        [Fact]
        public void UnreachableFeedShowsFailedToDownload()
        {
            var settings = Properties.Settings.Default;
            object feed = settings["VersionXmlUrl"];
            // Notices left by earlier tests are closed first, so the count below covers only this
            // check.
            CloseNotifiers();
            settings.last_software_update = DateTime.MinValue;
            // Port 1 on localhost; the test expects the download to fail there.
            settings["VersionXmlUrl"] = "http://localhost:1/updates/version.xml";
            try
            {
                // True makes the check a manual one; its only message box must be the download
                // failure.
                Assert.Equal(new[] { "Failed to download update." }, MessageBoxes.ShownBy(() => new UpdateChecker().CheckForUpdates(true)));
            }
            finally
            {
                settings["VersionXmlUrl"] = feed;
            }

            // A manual check still ends with the notice; the failed check is not saved as a check.
            Assert.Equal(1, CloseNotifiers());
            Assert.Equal(DateTime.MinValue, settings.last_software_update);
        }

        [Fact]
        public void RemoveClickOnceRemovesOnlyTheOldClickOnceEntry()
        {
            // Mono keeps registry key names in lower case.
            string clickOnce = "test-clickonce-" + Guid.NewGuid().ToString("N");
            // The MSI entry is named by a braced GUID, and its uninstall string is the MsiExec
            // command for that GUID.
            string msi = "{" + Guid.NewGuid() + "}";
            AddUninstallEntry(clickOnce, "rundll32.exe dfshim.dll,ShArpMaintain AOA Presentation.application, Culture=neutral, PublicKeyToken=0000000000000000, processorArchitecture=msil");
            AddUninstallEntry(msi, "MsiExec.exe /X" + msi);
            try
            {
                UpdateChecker.RemoveClickOnce();

                using (RegistryKey uninstall = Registry.CurrentUser.OpenSubKey(UninstallPath))
                {
                    Assert.DoesNotContain(clickOnce, uninstall.GetSubKeyNames());
                    Assert.Contains(msi, uninstall.GetSubKeyNames());
                }
            }
            finally
            {
                using (RegistryKey uninstall = Registry.CurrentUser.OpenSubKey(UninstallPath, true))
                {
                    // False means no exception when the key is already gone, as the ClickOnce one
                    // should be.
                    uninstall.DeleteSubKeyTree(clickOnce, false);
                    uninstall.DeleteSubKeyTree(msi, false);
                }
            }
        }

        private static void AddUninstallEntry(string name, string uninstallString)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(UninstallPath + "\\" + name))
            {
                // Both entries share this display name, so only the uninstall string tells them
                // apart.
                key.SetValue("DisplayName", "AOA Presentation");
                key.SetValue("UninstallString", uninstallString);
            }
        }

        /// <summary>
        /// Closes the open TaskbarNotifier windows and returns how many there were.
        /// </summary>
        private static int CloseNotifiers()
        {
            List<TaskbarNotifier> notifiers = Application.OpenForms.OfType<TaskbarNotifier>().ToList();
            notifiers.ForEach(notifier => notifier.Close());
            // The count is taken from the list built before the windows closed.
            return notifiers.Count;
        }
    }
}
