using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using JalbeLio.Business;
using CefSharp;
using CefSharp.WinForms;
using log4net;
using log4net.Config;
using System.Configuration;

namespace JalbeLio
{
    static class Presentation
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(Presentation));

        public static Configuration frm_Configuration;
        #region Properties
        public static string UserName = string.Empty;
        public static string PassWord = string.Empty;
        public static bool dlrSecuredDefaultFlag = false;
        public static string DealershipID = string.Empty;
        public static string usertypes = string.Empty;
        #endregion
        public static PresentationView frm_PointOfSale;
        public static PresentationMain frm_main;
        public static ScreenCover frm_screenCover;
        public static DualMonitor dualMonitor = null;

        /// <summary>
        /// Determines whether the user has been logged in or not
        /// </summary>
        /// 
        private static bool isLoggedIn = false;
        public static bool IsLoggedIn
        {
            get
            {
                return isLoggedIn;
            }
            set
            {
                isLoggedIn = value;
                //Clear the Varibles and the password value
                if (isLoggedIn == false)
                {
                    UserName = string.Empty;
                    PassWord = string.Empty;
                    frm_main.logout();
                    //Clear the stored UserName/Password
                    AOADetailsWriter detailsWriter = new AOADetailsWriter();
                    detailsWriter.WriteEncryptedText(UserName, PassWord, DealershipID, usertypes,dlrSecuredDefaultFlag);
                }
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()  
        {
            /* Handle Thread Exceptions */
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(UIThreadException);

            // Set the unhandled exception mode to force all Windows Forms errors to go through
            // our handler.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            // Add the event handler for handling non-UI thread exceptions to the event.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledThreadException);

            try
            {
                // make sure the OS is supported - if not, the app will exit immediately
                if (checkWindowsVersion())
                {
                    // add the PID to all log messages
                    log4net.GlobalContext.Properties["pid"] = Process.GetCurrentProcess().Id;

                    // make sure there is only ONE instance of this application running at a time
                    bool createdNew;
                    using (var mutex = new System.Threading.Mutex(true, "AOAPresentationApp", out createdNew))
                    {
                        if (createdNew)
                        {
                            // verify the user's config file (if one exists)
                            string userConfig = validateUserConfigFile();
                            if (!string.IsNullOrWhiteSpace(userConfig))
                            {
                                handleBadUserConfigFile(userConfig);
                            }

                            // upgrade user settings (if first time user is launching the application after an install or update)
                            UpdateChecker.UpgradeUserSettings();
                            UpdateChecker.RemoveClickOnce();

                            // check for updates now to see if we need to perform an auto-update
                            var updateCheck = new UpdateChecker();
                            updateCheck.CheckForUpdates(displayTaskBarNotification: false);

                            // initialize the dualMonitor object
                            dualMonitor = new DualMonitor();

                            // start the application
                            Application.EnableVisualStyles();
                            createforms();
                            frm_main = new PresentationMain();
                            frm_main.start_Apps();
                            Application.Run();
                            mutex.ReleaseMutex();
                        }
                        else
                        {
                            s_log.Debug("Another instance of the application is running. Tell it to open the Presentation");
                            NativeMethods.PostMessage((IntPtr)NativeMethods.HWND_BROADCAST, NativeMethods.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Fatal("Failed to start the application", ex);

                MessageBox.Show(
                    string.Join(Environment.NewLine, new string[] 
                    {
                        "Unhandled exception.  Program will be terminated.",
                        string.Empty,
                        ex.GetType().FullName, 
                        ex.Message
                    }),
                    "AOA Presentation: ERROR",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        static string validateUserConfigFile()
        {
            string filePath = null;

            try
            {
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                // Under Mono the settings provider keeps its own user.config: reading a setting checks that one too.
                var version = Properties.Settings.Default.ApplicationVersion;
            }
            catch (ConfigurationErrorsException ex)
            {
                s_log.Error("An exception occured when attempting to load the user settings: ", ex);
                filePath = ex.Filename;
            }

            return filePath;
        }

        static void handleBadUserConfigFile(string badFilePath)
        {
            if (File.Exists(badFilePath))
            {
                // get the directory path of the config file
                //    e.g. "path/user.config" instead of "path/user.config/1.0.x.x/user.config"
                var badDirectory = Directory.GetParent(badFilePath).Parent;       // move up one directory which equals the "version/exe name" directory - remove that component

                // create the name of the target directory for copying the bad configuration file
                string directoryName = "BadConfig";

                s_log.Error($"Getting the config parent directory ({badDirectory.FullName})");

                // create the target directory
                DirectoryInfo targetDirectory = Directory.CreateDirectory($"{badDirectory.FullName}\\{directoryName}");
                s_log.Error($"Bad config file directory retrieved: ({targetDirectory.FullName})");

                // retrieve the name of the file
                string fileName = Path.GetFileName(badFilePath);

                // find the directory path and name of the target file name
                string destPath = $"{targetDirectory.FullName}\\{fileName}";

                s_log.Error($"Copying the user config file from ({badFilePath}) to ({destPath})");
                File.Copy(badFilePath, destPath, true);

                s_log.Error($"Deleting the original user config file ({badFilePath})");
                File.Delete(badFilePath);
            }
            else
            {
                throw new Exception("Could not locate the user config file");
            }
        }

        static bool checkWindowsVersion()
        {
            var supportedVersion = new Version("6.1");    // Windows 7
            if (Environment.OSVersion.Version >= supportedVersion)
            {
                return true;
            }
            else
            {
                var msg = "The AOA Presentation application is only supported on Windows 7 and newer versions of Windows.";
                var title = "Windows Version Not Supported";

                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private static void createforms()
        {
            //cefsharp browser version has to be set to this. otherwise the auto update does not work in windows 6.3
            var settings = new CefSharp.WinForms.CefSettings()
            {
                CachePath = @"./cache"
            };
#if DEBUG
            settings.RemoteDebuggingPort = 8088;
#endif
            Cef.Initialize(settings);
            //This is required for capping calls to javaScript function written in php
            CefSharpSettings.LegacyJavascriptBindingEnabled = true;
            //Had to fake out this form otherwise when I do .show it will show up on the screen but there is
            //no way to .hide(); only .close() which is not what we want it appears that hiding was optimized out in
            //this form so building a function that sets form to visible property to false 
            //would set also set the taskbar to not visible which is not desired
            //therefore we change the opacity to zero (invisible) and we set it to show() and then 
            //set visible to false.  The properties all get set to true, but the user should not see
            //this form to begin with
            frm_Configuration = new Configuration();
            frm_Configuration.ShowInTaskbar = false;
            frm_Configuration.Opacity = 0;
            frm_Configuration.Show();
            frm_Configuration.Visible = false;
        }

        #region private Functions
        /// <summary>
        /// Single Place to display error messages for when the program is not being debugged.
        /// </summary>
        /// <param name="sender">The try catch object want to display on how the message was thrown</param>
        /// <param name="t">The exception message thrown</param>
        private static void UIThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
            s_log.Error("A top level UI Exception occured.", t.Exception);
        }

        private static void UnhandledThreadException(object sender, UnhandledExceptionEventArgs e)
        {
            s_log.Error("A top level Exception occured.", (System.Exception)e.ExceptionObject);
        }
        #endregion
    }
}
