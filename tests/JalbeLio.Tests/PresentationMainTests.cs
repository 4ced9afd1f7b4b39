using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace JalbeLio.Tests
{
    /// <summary>
    /// Start-up, the tray's presentation and login items, the dlrSecured default and Logout &amp; Exit, through
    /// PresentationMain and the login window as Presentation.Main joins them.
    /// </summary>
    [Collection("backend")]
    public class PresentationMainTests : IDisposable
    {
        private const BindingFlags c_private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly BackendFixture _backend;
        /// <summary>
        /// This is captured before the constructor replaces Presentation.frm_main, so that Dispose
        /// can put it back.
        /// </summary>
        private readonly PresentationMain _savedMain = Presentation.frm_main;

        public PresentationMainTests(BackendFixture backend)
        {
            _backend = backend;
            Presentation.frm_Configuration = new Configuration();
            Presentation.frm_main = new PresentationMain();
        }

        public void Dispose()
        {
            if (Presentation.frm_PointOfSale != null)
            {
                Presentation.frm_main.PointOfSale_Closed(null, EventArgs.Empty);
            }
            // The private static isLoggedIn is reset by reflection.
            typeof(Presentation).GetField("isLoggedIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Presentation.UserName = Presentation.PassWord = Presentation.DealershipID = Presentation.usertypes = string.Empty;
            Presentation.dlrSecuredDefaultFlag = false;
            // The value is emptied and saved so that it does not carry into later tests.
            Properties.Settings.Default.AOAConnInfo = string.Empty;
            Properties.Settings.Default.Save();
            Presentation.frm_Configuration.Dispose();
            Presentation.frm_main.Dispose();
            Presentation.frm_main = _savedMain;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void StartUpOpensTheStoredLoginsPresentationOrTheLoginWindowAndDeletesOldLogs(bool storedLogin)
        {
            if (storedLogin)
            {
                // In the storedLogin case, the credentials are written as a previous login would
                // leave them.
                new AOADetailsWriter().WriteEncryptedText("sales1", "pass1", "D100", string.Empty, false);
            }
            var logs = Directory.CreateDirectory(Path.Combine(_backend.DataDir, "logs")).FullName;
            var oldLog = Path.Combine(logs, "old.log");
            File.WriteAllText(oldLog, string.Empty);
            // The log is dated one day beyond the retention period: with 7 days kept, it is 8 days
            // old.
            File.SetLastWriteTime(oldLog, DateTime.Now.AddDays(-Properties.Settings.Default.log_days_to_keep - 1));
            LogManager.GetRepository(typeof(PresentationMain).Assembly);
            // A file appender is set up in the same folder as old.log, because the cleanup works
            // from the configured log file, as the no-log-file test implies.
            var appender = new FileAppender { File = Path.Combine(logs, "today.log"), Layout = new log4net.Layout.SimpleLayout() };
            appender.ActivateOptions();
            log4net.Config.BasicConfigurator.Configure(appender);
            try
            {
                Presentation.frm_main.start_Apps();
                // The test waits up to five seconds (50 × 100 ms) because the old log may be
                // deleted after start_Apps returns.
                for (int i = 0; i < 50 && File.Exists(oldLog); i++)
                {
                    Thread.Sleep(100);
                }
            }
            finally
            {
                ((Hierarchy)LogManager.GetRepository()).ResetConfiguration();
            }

            Assert.False(File.Exists(oldLog));
            Assert.True(File.Exists(Path.Combine(logs, "today.log")));
            // A stored login logs in and opens the presentation; without one, only the login
            // window shows.
            Assert.Equal(storedLogin, Presentation.IsLoggedIn);
            Assert.Equal(!storedLogin, Presentation.frm_Configuration.Visible);
            Assert.Equal(storedLogin ? V5 + "/Login/Login?username=sales1&password=pass1&rememberme=true" : null, Address());
        }

        [Fact]
        public void LogCleanupWithoutALogFileDoesNothing()
        {
            ((Hierarchy)LogManager.GetRepository()).ResetConfiguration();
            // With no file appender configured, the cleanup must not throw; an exception would
            // come back wrapped from Invoke and fail the test.
            typeof(PresentationMain).GetMethod("CleanupLogFiles", c_private).Invoke(Presentation.frm_main, null);
        }

        /// <summary>
        /// Main checks the user config before any setting is read; settings are cached per process, so
        /// this runs in a fresh child process that calls the same two steps as Main.
        /// </summary>
        [Fact]
        public void BrokenUserConfigIsMovedToBadConfig()
        {
            // The child writes an unparsable user.config at the per-user path, runs the check and
            // then the handler, prints the path and must exit with 0.
            var output = RunChild(@"var path = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
    System.IO.File.WriteAllText(path, ""<configuration><broken"");
    var found = presentation.GetMethod(""validateUserConfigFile"", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
    presentation.GetMethod(""handleBadUserConfigFile"", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { found });
    Console.WriteLine(path);", 0).Trim();

            // BadConfig sits two levels above the user.config file.
            var badConfig = Path.Combine(Directory.GetParent(output).Parent.FullName, "BadConfig");
            Assert.False(File.Exists(output));
            // The broken file has been moved unchanged, not just deleted.
            Assert.Equal("<configuration><broken", File.ReadAllText(Path.Combine(badConfig, "user.config")));
            Directory.Delete(badConfig, true);
        }

        [Fact]
        public void DlrSecuredDefaultIsStoredAndOpensTheDlrSecuredAddressNextTime()
        {
            Presentation.UserName = "secure1";
            Presentation.PassWord = "pass3";
            Presentation.DealershipID = "D200";
            Presentation.usertypes = string.Empty;
            // The toggle is the private button whose text shows the flag.
            var toggle = (Button)typeof(Configuration).GetField("btn_dlrSecuredDefault", c_private).GetValue(Presentation.frm_Configuration);

            // The handler is invoked with the button as the sender, as a click would do.
            typeof(Configuration).GetMethod("dlrSecuredDefaultFlag_CheckedChanged", c_private).Invoke(Presentation.frm_Configuration, new object[] { toggle, EventArgs.Empty });

            Assert.Equal("✓", toggle.Text);
            // The fifth stored value, "True", is the dlrSecured default flag, stored after user,
            // password, dealership and user type.
            Assert.Equal(new[] { "secure1", "pass3", "D200", string.Empty, "True" }, new AOADetailsWriter().GetDecryptedText());

            // The next start: the stored flag sends the presentation straight to the dlrSecured address.
            Presentation.frm_main.ActivatePresentationWindow();
            // The address must equal the link the back end returns for secure1, and the next line
            // checks that it lies under the presentation address.
            Assert.Equal(Helper.GetDlrSecuredAuthenticateLink("secure1"), Address());
            Assert.StartsWith(BackendFixture.Prefix + "presentation/", Address());
        }

        [Fact]
        public void TrayShowsHidesAndShowsThePresentationAgain()
        {
            // This is the tray item that shows and hides the presentation.
            var item = Presentation.frm_main.PointOfSale;

            // Not logged in: the presentation's own login page, with empty credentials.
            item.PerformClick();
            Assert.Equal(V5 + "/Login/Login?username=&password=&rememberme=true", Address());
            Assert.True(Presentation.frm_PointOfSale.Visible);
            Assert.Equal("Hide Presentation", item.Text);

            // A second click hides the window and flips the item's text.
            item.PerformClick();
            Assert.False(Presentation.frm_PointOfSale.Visible);
            Assert.Equal("Show Presentation", item.Text);

            var view = Presentation.frm_PointOfSale;
            item.PerformClick();
            // Showing it again reuses the same window instead of creating a new one.
            Assert.Same(view, Presentation.frm_PointOfSale);
            Assert.True(view.Visible);
        }

        [Fact]
        public void TrayLoginAsShowsTheLoginWindow()
        {
            // The item is found by its text, and Single fails if there is not exactly one.
            Presentation.frm_main.AOA_notify.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Login As").PerformClick();
            Assert.True(Presentation.frm_Configuration.Visible);
        }

        /// <summary>
        /// Logout &amp; Exit ends the process, so it runs in a child process that builds PresentationMain as
        /// Presentation.Main does and clicks the tray item.
        /// </summary>
        [Fact]
        public void LogoutAndExitLogsOutAtTheBackendRemovesStartOnBootAndEnds()
        {
            // Start-on-boot is registered first so that the test can see Logout & Exit remove it.
            StartOnBoot.AutoStart(true, false);

            // The child reads its settings afresh, so it is given the fixture's APIURL; ending the
            // process through the tray item is expected to give exit code 1.
            RunChild(@"settings[""APIURL""] = """ + Properties.Settings.Default.APIURL + @""";
    presentation.GetField(""UserName"").SetValue(null, ""sales1"");
    var main = (Form)Activator.CreateInstance(program.GetType(""JalbeLio.PresentationMain""));
    presentation.GetField(""frm_main"").SetValue(null, main);
    var menu = ((NotifyIcon)main.GetType().GetField(""AOA_notify"").GetValue(main)).ContextMenuStrip;
    foreach (ToolStripItem item in menu.Items) if (item.Text == ""Logout && Exit"") item.PerformClick();", 1);

            Assert.Contains("sales1", _backend.Server.Logouts);
            using (var run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                Assert.Null(run.GetValue(Properties.Settings.Default.AppName));
            }
        }

        /// <summary>
        /// Compiles and runs a small program whose Main has the program's assembly (program), its
        /// Presentation class and settings at hand; checks its exit code and returns what it printed.
        /// </summary>
        private string RunChild(string body, int exitCode)
        {
            // The unique file name sits inside DataDir, which the fixture deletes.
            var exe = Path.Combine(_backend.DataDir, "child" + Guid.NewGuid().ToString("N") + ".exe");
            var source = @"using System; using System.Reflection; using System.Windows.Forms;
class Child { static void Main() {
    var program = Assembly.LoadFrom(@""" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JalbeLio.exe") + @""");
    var presentation = program.GetType(""JalbeLio.Presentation"");
    var settings = (System.Configuration.ApplicationSettingsBase)program.GetType(""JalbeLio.Properties.Settings"").GetProperty(""Default"").GetValue(null);
    " + body + @"
} }";
            var options = new CompilerParameters(new[] { "System.dll", "System.Configuration.dll", "System.Windows.Forms.dll" }, exe) { GenerateExecutable = true };
            // Only errors fail the build here; warnings are allowed.
            Assert.DoesNotContain(new CSharpCodeProvider().CompileAssemblyFromSource(options, source).Errors.Cast<CompilerError>(), e => !e.IsWarning);

            var child = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Output is read to the end before WaitForExit, so a full output pipe cannot block the
            // child.
            var output = child.StandardOutput.ReadToEnd();
            // The child gets at most 60 seconds, and a hang fails the test.
            Assert.True(child.WaitForExit(60000));
            Assert.Equal(exitCode, child.ExitCode);
            return output;
        }

        private static string V5 => Properties.Settings.Default.AoaPresentation_V5Url;

        /// <summary>The address the open presentation window's browser shows (null: none open).</summary>
        internal static string Address()
        {
            // This returns null when no presentation window is open; Single throws if the window
            // does not hold exactly one browser.
            return Presentation.frm_PointOfSale?.Controls.OfType<ChromiumWebBrowser>().Single().Address;
        }
    }
}
