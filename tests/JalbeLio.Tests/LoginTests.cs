using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace JalbeLio.Tests
{
    /// <summary>
    /// Login and dlrSecured sign-in through the login window, Helper and the
    /// dashboard web-service client, against the back-end stand-in.
    /// </summary>
    [Collection("backend")]
    public class LoginTests
    {
        /// <summary>
        /// These flags reach the window's private fields and handlers.
        /// </summary>
        private const BindingFlags c_private = BindingFlags.NonPublic | BindingFlags.Instance;

        public LoginTests(BackendFixture backend)
        {
            // An existing PresentationMain is reused across tests, and a new one is created only
            // when there is none.
            Presentation.frm_main = Presentation.frm_main ?? new PresentationMain();
            if (Presentation.frm_PointOfSale != null)
            {
                Presentation.frm_main.PointOfSale_Closed(null, EventArgs.Empty);
            }
        }

        [Fact]
        public void LoginButton_GoodLogin_StoresCredentialsAndOpensPresentationForUser()
        {
            using (var form = LoginWindow("sales1", "pass1"))
            {
                // A good login shows no message box.
                Assert.Empty(Click(form, "btn_submit_Click"));
            }

            Assert.True(Presentation.IsLoggedIn);
            Assert.Equal("D100", Presentation.DealershipID);
            // The first three decrypted stored values are the user, the password and the
            // dealership.
            Assert.Equal(new[] { "sales1", "pass1", "D100" }, new AOADetailsWriter().GetDecryptedText().Take(3));
            // StartsWith is used because more parameters follow, such as "&rememberme=true", which
            // the start-up test sees.
            Assert.StartsWith(BackendFixture.Prefix + "presentation/Login/Login?username=sales1&password=pass1",
                PresentationMainTests.Address());
        }

        [Theory]
        [InlineData("sales1", "wrong", "UserID or Password combination is wrong")]
        [InlineData("inactive1", "pass2", "Credentials are marked as Inactive.\r\nContact your Security Manager.")]
        public void LoginButton_RejectedLogin_ShowsMessageAndStaysLoggedOut(string user, string password, string message)
        {
            using (var form = LoginWindow(user, password))
            {
                // Exactly one box appears, carrying the back end's message, and the login window
                // stays open.
                Assert.Equal(new[] { message }, Click(form, "btn_submit_Click"));
                Assert.True(form.Visible);
            }
            Assert.False(Presentation.IsLoggedIn);
            Assert.Null(Presentation.frm_PointOfSale);
        }

        [Theory]
        [InlineData("", "pass1", "Please enter UserID :")]
        [InlineData("sales1", "", "Please enter Password :")]
        public void LoginButton_EmptyField_AsksForIt(string user, string password, string message)
        {
            using (var form = LoginWindow(user, password))
            {
                Assert.Equal(new[] { message }, Click(form, "btn_submit_Click"));
            }
        }

        [Fact]
        public void DlrSecuredButton_SecuredUser_OpensPresentationAtReturnedLink()
        {
            // A dlrSecured sign-in needs only the user name.
            using (var form = LoginWindow("secure1", ""))
            {
                Assert.Empty(Click(form, "btn_dlrSecured_Click"));
            }

            Assert.Equal("secure1", Presentation.UserName);
            // The browser opens exactly at the link the back end returned for secure1.
            Assert.Equal(BackendFixture.Prefix + "presentation/dlrSecured?userID=secure1&pageType=Sales", PresentationMainTests.Address());
        }

        [Fact]
        public void DlrSecuredButton_OldLoginUser_SaysNotDlrSecured()
        {
            using (var form = LoginWindow("sales1", ""))
            {
                Assert.Equal(new[] { "User is not a dlrSecured user. Please type in a dlrSecured user before clicking the dlrSecured button." },
                    Click(form, "btn_dlrSecured_Click"));
            }
            Assert.Null(Presentation.frm_PointOfSale);
        }

        [Fact]
        public void LoginOrLeavingUserID_ServerDown_KeepsTheLoginWindowAndOpensNothing()
        {
            // Port 1 is used so that every call fails to connect; WithSetting restores the address
            // afterwards.
            WithSetting("APIURL", "http://localhost:1/api", () =>
            {
                using (var form = LoginWindow("sales1", "pass1"))
                {
                    form.Show();
                    Assert.Equal(new[] { "Problem occurred in Web service Connection" }, Click(form, "btn_submit_Click"));
                    Assert.True(form.Visible);
                }

                // Helper reports a failed connection as the string "Failed".
                Assert.Equal("Failed", Helper.GetDlrSecuredAuthenticateLink("secure1"));
                using (var form = LoginWindow("secure1", ""))
                {
                    form.Show();
                    // Leaving the user box with the server down shows no box and keeps the window
                    // open.
                    Assert.Empty(Click(form, "txtUserName_OnFocusOut"));
                    Assert.True(form.Visible);
                }
            });
            Assert.Null(Presentation.frm_PointOfSale);
        }

        private static Configuration LoginWindow(string user, string password)
        {
            // The boxes are private fields, so they are filled through reflection before any
            // handler runs.
            var form = new Configuration();
            ((TextBox)typeof(Configuration).GetField("txtUserName", c_private).GetValue(form)).Text = user;
            ((TextBox)typeof(Configuration).GetField("txtPwd", c_private).GetValue(form)).Text = password;
            return form;
        }

        /// <summary>
        /// Runs a button handler of the login window; returns the texts of the message boxes it shows.
        /// </summary>
        private static List<string> Click(Configuration form, string handler)
        {
            // The handler is called as a click would call it, with a null sender and
            // EventArgs.Empty.
            return MessageBoxes.ShownBy(() => typeof(Configuration).GetMethod(handler, c_private).Invoke(form, new object[] { null, EventArgs.Empty }));
        }

        private static void WithSetting(string name, string value, Action test)
        {
            var settings = Properties.Settings.Default;
            object saved = settings[name];
            settings[name] = value;
            try
            {
                test();
            }
            finally
            {
                // The old value is put back even when the test throws, so later tests keep the
                // fixture's address.
                settings[name] = saved;
            }
        }
    }
}
