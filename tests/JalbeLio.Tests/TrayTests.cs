/*
 * Exercises the tray icon's menu, the windows it opens, the change-password dialog and the message
 * a second launch sends. Each test builds a PresentationMain, finds menu items by their exact text
 * and clicks them, then checks settings, the current user's Run registry entry, open forms and the
 * message boxes collected by MessageBoxes.ShownBy. The password tests fill the dialog's text boxes
 * by control name and confirm results with direct JSON posts to the back-end API. Reflection
 * reaches the menu's OnOpening, the form's WndProc and a private static field. Tests that change
 * the password or the static login state put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalbeLio.Tests
{
    /// <summary>
    /// Tray menu items, the small windows they open, and the second-launch message.
    /// </summary>
    [Collection("backend")]
    public class TrayTests
    {
        /// <summary>
        /// Flags for finding the non-public instance methods OnOpening and WndProc.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public TrayTests(BackendFixture backend)
        {
        }

        [Fact]
        public void StartOnBootMenuKeepsTheChoiceAndExitClearsOnlyTheEntry()
        {
            using (var main = new PresentationMain())
            {
                var menu = main.AOA_notify.ContextMenuStrip;
                // The boot item sits in the drop-down of the Advanced Settings item, not in the
                // top-level menu.
                var item = (ToolStripMenuItem)Item(((ToolStripMenuItem)Item(menu.Items, "Advanced Settings")).DropDownItems, "Restart If Up When PC Shut Down");

                item.PerformClick();
                // The first click turns the choice on, and the Run entry appears with it.
                Assert.True(Properties.Settings.Default.startup_shortcut);
                Assert.NotNull(RunEntry());

                // What Logout & Exit does: the entry goes, the user's choice stays.
                StartOnBoot.AutoStart(false, false);
                Assert.Null(RunEntry());
                Assert.True(Properties.Settings.Default.startup_shortcut);

                // Opening the menu puts the entry back.
                typeof(ToolStripDropDown).GetMethod("OnOpening", Private).Invoke(menu, new object[] { new CancelEventArgs() });
                Assert.True(item.Checked);
                Assert.NotNull(RunEntry());

                // The second click turns off both the choice and the entry.
                item.PerformClick();
                Assert.False(Properties.Settings.Default.startup_shortcut);
                Assert.Null(RunEntry());
            }
        }

        [Fact]
        public void AboutShowsTheProgramVersion()
        {
            using (var main = new PresentationMain())
            {
                Item(main.AOA_notify.ContextMenuStrip.Items, "About AOA Presentation").PerformClick();
                var about = Application.OpenForms.OfType<PresentationHelp>().Single();
                Assert.Contains(about.Controls.Cast<Control>(), c => c.Text.Contains(typeof(PresentationMain).Assembly.GetName().Version.ToString()));
                about.Close();
            }
        }

        [Fact]
        public void CheckForUpdatesWithoutANewerVersionShowsTheNoUpdatesNotice()
        {
            // Reset so the assertion after the block can tell a fresh save from an older one.
            Properties.Settings.Default.last_software_update = DateTime.MinValue;
            using (var main = new PresentationMain())
            {
                // No message box appears; the result is shown instead in a TaskbarNotifier window.
                Assert.Empty(MessageBoxes.ShownBy(() => Item(main.AOA_notify.ContextMenuStrip.Items, "Check for Updates").PerformClick()));
                var notice = Application.OpenForms.OfType<TaskbarNotifier>().Single();
                Assert.Contains(notice.Controls.Cast<Control>(), c => c.Text == "No updates available.");
                notice.Close();
            }
            // The feed (the back-end's, at the program's own version) was read: the check is saved.
            Assert.NotEqual(DateTime.MinValue, Properties.Settings.Default.last_software_update);
        }

        [Theory]
        [InlineData("", "pass1", "newpass1", "Please enter UserID :")]
        [InlineData("sales1", "", "newpass1", "Please enter Password :")]
        [InlineData("sales1", "pass1", "", "Please enter New Password :")]
        public void ChangePasswordWithAnEmptyFieldAsksForIt(string user, string pass, string newPass, string message)
        {
            bool closed;
            // Exactly one message is shown, the prompt for the empty field: an empty user name
            // gives "Please enter UserID :". The dialog stays open.
            Assert.Equal(new[] { message }, ChangePassword(user, pass, newPass, out closed));
            Assert.False(closed);
        }

        [Fact]
        public void ChangePasswordChangesItInTheBackend()
        {
            try
            {
                bool closed;
                // One reply is shown on success too, and the dialog then closes.
                Assert.Single(ChangePassword("sales1", "pass1", "newpass1", out closed));
                Assert.True(closed);
                // The back-end now answers "Invalid" for the old password and accepts the new one.
                Assert.Equal("Invalid", Login("sales1", "pass1"));
                Assert.NotEqual("Invalid", Login("sales1", "newpass1"));
            }
            finally
            {
                // Sets the password back to pass1 through the same API, even after a failed
                // assertion, so other tests can still log in as sales1.
                Post("AOAAdmin/SavePassword", new JObject { ["userName"] = "sales1", ["userPass"] = "newpass1", ["newPass"] = "pass1" });
            }
        }

        [Fact]
        public void ChangePasswordWithAWrongPasswordShowsTheReplyAndStaysOpen()
        {
            bool closed;
            Assert.Single(ChangePassword("sales1", "wrong", "newpass1", out closed));
            Assert.False(closed);
        }

        [Fact]
        public void SecondLaunchMessageChecksForUpdatesAndOpensThePresentation()
        {
            // Kept so the finally block can restore the main form other code may use.
            var previousMain = Presentation.frm_main;
            Presentation.UserName = "sales1";
            Presentation.PassWord = "pass1";
            Presentation.dlrSecuredDefaultFlag = false;
            // Logged-in state with known credentials, so the message handler opens the
            // presentation without asking for a login.
            Presentation.IsLoggedIn = true;
            Properties.Settings.Default.last_software_update = DateTime.MinValue;
            try
            {
                using (var main = new PresentationMain())
                {
                    Presentation.frm_main = main;
                    // A window message with no parameters, sent to WndProc directly rather than
                    // through the message queue.
                    var message = Message.Create(main.Handle, NativeMethods.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                    Assert.Empty(MessageBoxes.ShownBy(() => typeof(PresentationMain).GetMethod("WndProc", Private).Invoke(main, new object[] { message })));

                    // A date within the last minute shows the update check ran while the message
                    // was handled.
                    Assert.True(Properties.Settings.Default.last_software_update > DateTime.Now.AddMinutes(-1));
                    Assert.NotNull(Presentation.frm_PointOfSale);
                    // Closes the point-of-sale window through the form's own handler.
                    main.PointOfSale_Closed(null, null);
                }
            }
            finally
            {
                // The login flag is reset through its private static field.
                typeof(Presentation).GetField("isLoggedIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                Presentation.UserName = Presentation.PassWord = string.Empty;
                Presentation.frm_main = previousMain;
            }
        }

        private static ToolStripItem Item(ToolStripItemCollection items, string text)
        {
            // Single fails the test if no item, or more than one item, has that text.
            return items.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        private static object RunEntry()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                // Null when the Run key is missing or holds no value named after the program.
                return key?.GetValue(Properties.Settings.Default.AppName);
            }
        }

        /// <summary>
        /// Fills the dialog, clicks Save and returns the messages it showed; closed tells whether it closed.
        /// </summary>
        private static List<string> ChangePassword(string user, string pass, string newPass, out bool closed)
        {
            using (var dialog = new ChangePasswordDialog())
            {
                dialog.Show();
                dialog.Controls.Find("txtUserName", true)[0].Text = user;
                dialog.Controls.Find("txtPwd", true)[0].Text = pass;
                dialog.Controls.Find("txtNewPwd", true)[0].Text = newPass;
                var messages = MessageBoxes.ShownBy(() => ((Button)dialog.Controls.Find("btnSave", true)[0]).PerformClick());
                // Whether the dialog closed is judged by its visibility after the click.
                closed = !dialog.Visible;
                return messages;
            }
        }

        private static string Login(string user, string pass)
        {
            // The reply's "result" field; "Invalid" marks a rejected login.
            return (string)Post("AOAAdmin/LoginAuthenticate", new JObject { ["userName"] = user, ["userPass"] = pass })["result"];
        }

        private static JObject Post(string route, JObject args)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The arguments are wrapped as {"args": ...} and posted as JSON to the API URL
                // plus the route; the reply is parsed as a JSON object.
                return JObject.Parse(client.UploadString(Properties.Settings.Default.APIURL + "/" + route, new JObject { ["args"] = args }.ToString()));
            }
        }
    }
}
