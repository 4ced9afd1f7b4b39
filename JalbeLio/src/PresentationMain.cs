/*
 * Runs as the hidden tray host of the app: it owns the tray icon and menu, checks for software
 * updates on a self-rearming timer, and opens, hides or closes the presentation window. The
 * constructor parents the form to the desktop and starts the update timer, and WndProc answers the
 * custom WM_SHOWME message with a silent update check followed by ActivatePresentationWindow.
 * start_Apps waits for a network, checks the user, opens the presentation and cleans old logs on a
 * worker thread. Every handler shares the static Presentation.frm_PointOfSale, where null means no
 * window is open. PointOfSale_Launch sets it and PointOfSale_Closed clears it, and the tray item's
 * text ("Show Presentation" or "Hide Presentation") also serves as the toggle state.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection.Emit;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using JalbeLio.Business;
using JalbeLio.Properties;
using Solravik.AutoUpdater;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using AOAMonitorInterface;
using System.Web.Services;
using CefSharp;
using CefSharp.WinForms;


#region Namespace AOA_Presentation

namespace JalbeLio
{
    using log4net;

    public partial class PresentationMain : Form
    {
        #region Attributes
        /// <summary>
        /// A single static logger shared by every instance of the form.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(typeof(PresentationMain));
        /// <summary>
        /// Replaced by a new instance each time StartSoftwareUpdateTimer runs; the tick handler
        /// stops the current timer first so only one keeps firing.
        /// </summary>
        private System.Windows.Forms.Timer _softwareUpdateTimer;
        #endregion

        #region Constructor

        public PresentationMain()
        {
            // Must run first, because every later step uses the tray icon and the menu items it
            // creates.
            InitializeComponent();
            NativeMethods.SetParent(Handle, IntPtr.Zero); // the desktop: the form stays top-level and gets the broadcast WM_SHOWME
            // A Windows Forms timer raises Tick on the thread running this form's message loop, so
            // update checks run in turn with the menu handlers rather than alongside them.
            StartSoftwareUpdateTimer();
        }
        #endregion
        private void StartSoftwareUpdateTimer()
        {
            _softwareUpdateTimer = new System.Windows.Forms.Timer();
            // If the last check is more than a day old, the timer fires soon. For example, a last
            // check two days ago is earlier than now minus one day, so it waits one minute; a
            // check 23 hours ago instead waits a full day from now, not from the last check.
            if (Properties.Settings.Default.last_software_update < DateTime.Now.AddDays(-1))
            {
                // 60,000 ms, one minute.
                _softwareUpdateTimer.Interval = 1000 * 60;
                s_log.DebugFormat(
                    "Software update check has not been performed since {0}. Setting timer for one minute to check for software updates.",
                    Properties.Settings.Default.last_software_update);
            }
            else
            {
                s_log.DebugFormat(
                    "Software update check completed at {0}. Setting timer for one day to check for software updates.",
                    Properties.Settings.Default.last_software_update);
                // Two reads of DateTime.Now one day apart give about 86,400,000 ms, which fits
                // easily in an int.
                _softwareUpdateTimer.Interval = (int)DateTime.Now.AddDays(1).Subtract(DateTime.Now).TotalMilliseconds;
            }
            // The handler calls this method again after each check, so the schedule rearms itself
            // with a fresh interval.
            _softwareUpdateTimer.Tick += new EventHandler(SoftwareUpdateTimerEventHandler);
            _softwareUpdateTimer.Start();
        }

        /// <summary>
        ///     Handles the custom messages
        /// </summary>       
        protected override void WndProc(ref Message m)
        {
            // Only this custom message gets extra handling; base.WndProc below still sees every
            // message, including this one.
            if (m.Msg == NativeMethods.WM_SHOWME)
            {
                var updateChecker = new UpdateChecker();
                updateChecker.CheckForUpdates(false);
                ActivatePresentationWindow();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Brings the presentation to the top or opens it if it's not already open.
        /// </summary>
        public void ActivatePresentationWindow()
        {
            // With no window open, the open path may end in a login prompt rather than a window,
            // depending on OpenDlrSecuredOrPresentation.
            if ( Presentation.frm_PointOfSale == null )
            {
                OpenDlrSecuredOrPresentation();
                return;
            }

            // Reuses the existing window instead of creating a second one.
            Presentation.frm_PointOfSale.BringToTop();
        }

        /// <summary>
        /// Verify user credentials before starting application
        /// </summary>
        /// <returns></returns>
        bool VerifyUserCredentials()
        {
            return true;
        }

        /// <summary>
        /// Check for local dat file
        /// </summary>
        /// <returns></returns>
        bool CheckforDatFile()
        {
            // Decrypted lines map by position: 0 user name, 1 password, 2 dealership id, 3 user
            // types, 4 the dlrSecured flag. Extra lines are ignored, and fields beyond a short
            // file keep their earlier values.
            bool flag = false;
            try
            {
                AOADetailsWriter detailsWriter = new AOADetailsWriter();
                string[] txt = detailsWriter.GetDecryptedText();

                if (txt != null)
                {
                    for (int i = 0; i < txt.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                Presentation.UserName = txt[i];
                                break;
                            case 1:
                                Presentation.PassWord = txt[i];
                                break;
                            case 2:
                                Presentation.DealershipID = txt[i];
                                break;
                            case 3:
                                Presentation.usertypes = txt[i];
                                break;
                            case 4:
                                // Convert.ToBoolean accepts "true" or "false" in any case. Other
                                // text throws and goes to the catch, which returns false even
                                // though fields 0 to 3 were already assigned.
                                Presentation.dlrSecuredDefaultFlag = Convert.ToBoolean(txt[i]);
                                break;
                        }
                    }
                    // True whenever the text is non-null, including a zero-length array that sets
                    // nothing.
                    flag = true;
                }
                else
                {
                    flag = false;
                    s_log.Debug("Could not read aoaconn.dat file.");
                }
                return flag;
            }
            catch (Exception ex)
            {
                s_log.Error("Error in PresentationMain.cs --> CheckforDatFile --> AOADetailsWriter.GetDecryptedText() method " +
                          "[Dat file may be damaged...]", ex);
                return false;
            }
        }

        /// <summary>
        ///     This is for start up loads needs to have in a method to execute through thread
        /// </summary>
        public void start_Apps()
        {
            StartOnBoot.AutoStart(Properties.Settings.Default.startup_shortcut, false);  //Make sure start on boot is not ticked
            Use_Notify();
            AOA_notify.ShowBalloonTip(20000, "AOA-Presentation", "Checking internet connection", ToolTipIcon.Info);
            // Up to five tries. Each failure sleeps 5 s, including the fifth, so an offline
            // machine waits about 25 s before the final check below.
            for (int i = 1; i <= 5; i++)
            {
                // Only asks whether any network interface is up; it does not reach any server.
                if ( isConnected() )
                {
                    AOA_notify.ShowBalloonTip(10000 
                                              , "AOA-Presentation"
                                              , "Internet Connection is OK"
                                              , ToolTipIcon.Info
                                              );
                    break;
                }

                // we didn't make it this loop...
                Thread.Sleep(5000);
                AOA_notify.ShowBalloonTip(20000
                                          , "AOA-Presentation"
                                          , "Checking internet connection"
                                          , ToolTipIcon.Info
                                          );
            }

            // Checked once more after the loop. Offline means a balloon, CEF shutdown and process
            // exit with code 1, so nothing below runs.
            if ( isConnected() )
            {
                Presentation.frm_Configuration.check_user();
            }
            else
            {
                AOA_notify.ShowBalloonTip(10000
                                          , "AOA-Presentation is now offline"
                                              , "Check Internet Connection"
                                              , ToolTipIcon.Error
                                              );
                Cef.Shutdown();
                Environment.Exit(1);
            }

            s_log.Debug("Starting the presentation window.");

            // Opens the window or the login prompt, as chosen in OpenDlrSecuredOrPresentation.
            ActivatePresentationWindow();

            // Do this on a separate thread, so that we don't hold up the app
            //  and potentially chain deadlocks...
            var cleanup_thread =
                new Thread((delegate() { CleanupLogFiles(); }));
            // The worker only reads a setting, lists and deletes files and logs, so it touches no
            // form state.
            cleanup_thread.Start();
        }

        /// <summary>
        ///     Navigate to different form and dealership change
        /// </summary>
        public void showforms()
        {
            // Only resets the tray icon.
            AOA_notify.Icon = Resources.AoA_64x64;
        }

        public void logout()
        {
            // With a window open, PointOfSale_Click always takes its closing branch, because its
            // other two branches require a null window.
            if (Presentation.frm_PointOfSale != null ) 
            {
                PointOfSale_Click(PointOfSale, null);
            }
        }
        #region Class Events

        /// <summary>
        ///     Configuration form will be opened
        /// </summary>
        private void Configuration_Click(object sender, EventArgs e)
        {
            // Shows the shared configuration form rather than creating a new one.
            Presentation.frm_Configuration.Visible = true;
            
        }

        /// <summary>
        ///     Handles the system tray exit button
        /// </summary>
        private void Logout_Exit_Click(object sender, EventArgs e)
        {
            // The result is ignored. If reading fails, UserName keeps its earlier value, and a
            // null name adds nothing to the URL below.
            CheckforDatFile(); //used to log in for the logout...

            string logoutUrl = Properties.Settings.Default.APIURL +
                               "/AOAAdmin/dlrSecuredLogout/" +
                               Presentation.UserName;

            //Log out of dlrSecured
            try
            {
                // Any failure here, including WebException for an error status, is logged and the
                // exit still goes ahead.
                var request = (HttpWebRequest)WebRequest.Create( logoutUrl );

                request.Method = "POST";

                request.Accept = "application/json";
                request.ContentType = "application/json";
                // A POST with an explicit zero length sends no body, so GetResponse can be called
                // without writing a request stream.
                request.ContentLength = 0;

                using ( var response = (HttpWebResponse)request.GetResponse() )
                using ( var reader = new StreamReader(response.GetResponseStream()) )
                {
                    string returnJson = reader.ReadToEnd();

                    if ( !string.IsNullOrWhiteSpace(returnJson) )
                    {
                        s_log.DebugFormat("RestAPI Returned response: {0}", returnJson);
                    }
                }
            }
            catch ( Exception ex )
            {
                s_log.ErrorFormat("Error occurred when calling RestAPI for Url: {0}. Exception: {1}"
                                  , logoutUrl, ex.ToString());
            }

            // Closes the window and clears the shared reference before the process ends.
            if ( Presentation.frm_PointOfSale != null )
            {
                PointOfSale_Closed(PointOfSale, null);
            }
            s_log.Debug("Exiting Presentation");
            AOA_notify.Visible = false;
            StartOnBoot.AutoStart(false, false); //Make sure autostart is off when closing for security
            Cef.Shutdown();
            // The process exits with code 1 here as well as on the offline path in start_Apps.
            Environment.Exit(1);
        }

        public static bool isConnected()
        {

            return NetworkInterface.GetIsNetworkAvailable();

        }

        /// <summary>
        ///     Notification method
        /// </summary>
        private void Use_Notify()
        {
            AOA_notify.Icon = Resources.AoA_64x64;
            AOA_notify.Visible = true;
            AOA_notify.Text = "AOA Presentation";
        }

        private void ShowNotification(string title, string content)
        {
            // Each call creates and shows its own popup.
            var popup = new TaskbarNotifier();
            popup.Show(title, content);
        }

        /// <summary>
        ///   Show display properties
        /// </summary>
        private void AOASettings_Click(object sender, EventArgs e)
        {
            //Close if open so instance not duplicated
            foreach (Form f in Application.OpenForms)
            {
                // Leaving the loop right after Close avoids going on enumerating OpenForms once
                // that collection has changed. Only the first matching Settings form is closed
                // before a fresh one opens.
                if (f is Settings)
                {
                    f.Close();
                    break;
                }
            }
            //open new form
            Settings f2 = new Settings();
            f2.Show();
        }

        /// <summary>
        ///     Show the help
        /// </summary>
        private void AboutAOAPresentation_Click(object sender, EventArgs e)
        {
            //Close if open so instance not duplicated
            foreach (Form f in Application.OpenForms)
            {
                // Same close-then-reopen pattern as the Settings handler, so at most one help form
                // comes from this menu.
                if (f is PresentationHelp)
                {
                    f.Close();
                    break;
                }
            }
            //open new form
            PresentationHelp f2 = new PresentationHelp();
            f2.Show();
        }

        /// <summary>
        ///     Method to manually check for for updates. This is the event handler for a UI menu item.
        /// </summary>
        private void Check_for_Updates_Click(object sender, EventArgs e)
        {
            CheckForSoftwareUpdates(true);
        }

        /// <summary>
        /// This method checks for updates and re-opens the presentation window.
        /// </summary>
        /// <param name="showNotifications">Does the update checker show GUI updates for nothing-to-update type of messages. Auto checks don't show.</param>
        private void CheckForSoftwareUpdates(bool showNotifications)
        {
            // Captured before the check so a window closed during the check can be told apart from
            // one that was never open.
            var isPointOfSaleOpen = Presentation.frm_PointOfSale != null;

            var updateChecker = new UpdateChecker();
            updateChecker.CheckForUpdates(showNotifications);

            //update checker auto-restarts the app if there's a new version, so this is only executed if there's not a new version.
            if (isPointOfSaleOpen && Presentation.frm_PointOfSale == null)
            {
                // Reopens only a window that existed before the check; a window that was closed
                // beforehand stays closed.
                OpenDlrSecuredOrPresentation();
            }
        }

        /// <summary>
        ///     handles the click for the Advanced Settings > start on boot menuitem
        /// </summary>
        private void startOnBootToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the tick first, then passes the new state on with the second argument true.
            startOnBootToolStripMenuItem.Checked = !startOnBootToolStripMenuItem.Checked;
            StartOnBoot.AutoStart(startOnBootToolStripMenuItem.Checked, true);
        }

        /// <summary>
        /// Coving event for when the system tray context menu is opening.
        /// </summary>
        private void AOATrayMenu_Opening(object sender, CancelEventArgs e)
        {
            // Each time the menu opens, the tick is resynced from the saved setting and that
            // setting is reapplied.
            startOnBootToolStripMenuItem.Checked = Properties.Settings.Default.startup_shortcut;
            StartOnBoot.AutoStart(Properties.Settings.Default.startup_shortcut, true);
        }

        private void PointOfSale_Click(object sender, EventArgs e)
        {
            // Three cases: not logged in with no window shows an error and the login form; logged
            // in with no window launches the auto-login URL; any open window is closed, whatever
            // IsLoggedIn says.
            if (Presentation.IsLoggedIn == false && Presentation.frm_PointOfSale == null)
            {
                AOA_notify.ShowBalloonTip(10000, "AOA-Presentation"
                                              , "Presentation is not available. Please log in."
                                              , ToolTipIcon.Error);
                //Make the login form visible so they can log in...
                Presentation.frm_Configuration.Visible = true;
            }
            else
            if (Presentation.frm_PointOfSale == null)
            {
                // Null credentials become empty strings, and escaping keeps spaces and symbols
                // intact; a user name "a b" becomes "a%20b".
                var autoLoginUrl = Properties.Settings.Default.AoaPresentation_V5Url + "/Login/Login?username=" + Uri.EscapeDataString(Presentation.UserName ?? string.Empty)
                                   + "&password=" + Uri.EscapeDataString(Presentation.PassWord ?? string.Empty) + "&rememberme=true";

                PointOfSale_Launch(autoLoginUrl);
            }
            else
            {
                PointOfSale_Closed(sender, e);
            }
        }

        /// <summary>
        ///     Shows or hides the presentation form
        /// </summary>
        private void PointOfSale_TogglePresentation(object sender, EventArgs e)
        {
            // The menu text is the state. Launch and Closed keep it at "Hide Presentation" only
            // while a window exists, so renaming these strings breaks the toggle.
            if ( PointOfSale.Text == "Show Presentation" )
            {
                if ( Presentation.frm_PointOfSale == null )
                {
                    var autoLoginUrl = Properties.Settings.Default.AoaPresentation_V5Url + "/Login/Login?username=" +
                                       Uri.EscapeDataString(Presentation.UserName ?? string.Empty)
                                       + "&password=" + Uri.EscapeDataString(Presentation.PassWord ?? string.Empty) + "&rememberme=true";

                    PointOfSale_Launch(autoLoginUrl);
                }
                else
                {
                    // A hidden window is shown again rather than recreated, so its page keeps its
                    // state.
                    Presentation.frm_PointOfSale.Visible = true;
                }
                PointOfSale.Text = "Hide Presentation";
                return;
            }

            // Reached only with the text at "Hide Presentation", which assumes the window
            // reference is non-null.
            Presentation.frm_PointOfSale.Visible = false;
            PointOfSale.Text = "Show Presentation";
        }

        private void CleanupLogFiles()
        {
            // For example, 30 sets the cutoff to now minus 30 days, and any .log file last written
            // before that is removed.
            var daysOld = Properties.Settings.Default.log_days_to_keep;
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();

            // Only the first FileAppender on the root logger counts, and only the top level of its
            // directory is searched.
            FileAppender normalFileAppender =
                hierarchy.Root.Appenders.OfType<FileAppender>()
                         .FirstOrDefault();
            // Without a file appender there is no directory to search, so the method returns
            // early.
            if (normalFileAppender == null)
                return; // no log file is written, so there is nothing to clean up

            string logDirectory = Path.GetDirectoryName(normalFileAppender.File);

            DateTime deletionTime = DateTime.Now.AddDays(-daysOld);

            s_log.DebugFormat("Cleaning up files older than {0} ({1} days) from: {2}", deletionTime, daysOld, logDirectory);

            foreach (string file in Directory.GetFiles(logDirectory, "*.log"))
            {
                var info = new FileInfo(file);
                if (info.LastWriteTime < deletionTime)
                {
                    s_log.DebugFormat("Deleting log file: {0}", file);
                    try
                    {
                        // Clearing attributes such as read-only first keeps Delete from failing on
                        // them.
                        File.SetAttributes(file, FileAttributes.Normal);
                        info.Delete();
                    }
                    catch (Exception ex)
                        //in case it's currently tied up in use. don't swallow, but don't crash
                    {
                        // A file that cannot be deleted is logged and skipped, and the loop
                        // continues with the next one.
                        s_log.Warn(string.Format("Could not delete log file {0}", file), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Every path that opens a window comes here, so the menu text, the shared reference and
        /// the Disposed hook always change together.
        /// </summary>
        private void PointOfSale_Launch(string address)
        {
            PointOfSale.Text = "Hide Presentation";
            Presentation.frm_PointOfSale = new PresentationView(address);
            Presentation.frm_PointOfSale.Show();
            Presentation.frm_PointOfSale.Visible = true;
            // If the window is disposed by any other route, this hook runs PointOfSale_Closed so
            // the shared reference does not keep pointing at a dead form.
            Presentation.frm_PointOfSale.Disposed += new EventHandler(PointOfSale_Closed);
        }

        /// <summary>
        /// Expects a non-null window. After it returns, every other method sees null and treats the
        /// presentation as closed.
        /// </summary>
        public void PointOfSale_Closed(object sender, EventArgs e)
        {
            Presentation.frm_PointOfSale.Disposed -= PointOfSale_Closed; // so closing does not come back here
            Presentation.frm_PointOfSale.Close();
            Presentation.frm_PointOfSale = null;
            PointOfSale.Text = "Show Presentation";
        }

        /// <summary>
        /// This is the software update timer event handler. It cleans up the old timer, starts the software update process, and sets the new timer.
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="myEventArgs"></param>
        private void SoftwareUpdateTimerEventHandler(object myObject, EventArgs myEventArgs)
        {
            // Stopping first keeps this timer from firing again while the check runs; a new timer
            // with a recomputed interval then takes over.
            s_log.Debug("Software update timer fired.");
            _softwareUpdateTimer.Stop();
            CheckForSoftwareUpdates(showNotifications: false);
            StartSoftwareUpdateTimer();
        }

        private void OpenDlrSecuredOrPresentation()
        {
            // Only used when the flag from the dat file is set and a user name is known. The
            // helper returns "Failed", "OldLogin" or a URL, and only a URL is opened directly.
            if ( Presentation.dlrSecuredDefaultFlag && !string.IsNullOrWhiteSpace(Presentation.UserName) )
            {
                var authenticateResult = Helper.GetDlrSecuredAuthenticateLink(Presentation.UserName);
                if ( authenticateResult == "Failed" )
                {
                    s_log.ErrorFormat("An error occurred when logging in. Please check the RestAPI logs." );
                    // On failure it falls back to the normal login path in PointOfSale_Click; the
                    // sender is this form, which that method does not inspect.
                    PointOfSale_Click(this, null);
                }
                else if ( authenticateResult != "OldLogin" )
                {
                    PointOfSale_Launch(authenticateResult);
                }
                else
                {
                    // "OldLogin" takes the same fallback path, without logging an error.
                    PointOfSale_Click(this, null);
                }
                
            }
            else
            {
                PointOfSale_Click(this, null);
            }
        }

        #endregion
    }
}

#endregion
