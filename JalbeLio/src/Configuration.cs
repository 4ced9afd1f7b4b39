/*
 * Runs the login window for the presentation client; the shared login state lives in static fields
 * on Presentation. check_user runs at startup and decides whether the window is needed: it loads
 * saved credentials through AOADetailsWriter and checks them with the dashboard web service.
 * btn_submit_Click makes two checks: first a JSON POST to the LoginAuthenticate REST endpoint,
 * then GetPresentationLoginDetails on the web service. It saves the credentials only when both
 * checks pass. The dlrSecured path asks Helper for an authenticate link and opens or reloads
 * PresentationView with it. Closing is turned into hiding, so one instance and its state are
 * reused.
 */
using JalbeLio.aoabroadcast;
using AOAPresentationForm;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;

namespace JalbeLio
{
    public partial class Configuration
        : AOAForm
    {
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(Configuration));
    
        /// <summary>
        /// InitializeComponent must run first so the designer-created controls exist before the
        /// base form's title bar caption is set.
        /// </summary>
        public Configuration()
            : base()
        {
            InitializeComponent();
            TitleBar.TitleBarCaption = "AOA LOGIN";
            this.Width = 127;
        }

        /// <summary>
        /// Every close is cancelled and the form is only hidden, except one caused by Windows
        /// shutting down. Because of this, the Close() calls in this class (close icon, Cancel,
        /// context menu, a successful dlrSecured login) all just hide the window, and the same
        /// instance can be shown again by check_user or a failed login.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.WindowsShutDown)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }

        #region Variable
        /// <summary>
        /// Drag state shared by the three mouse handlers; the two points are only meaningful while
        /// dragging is true.
        /// </summary>
        private bool dragging = false;
        private Point dragCursorPoint;
        private Point dragFormPoint;
        #endregion Variable



        #region Configuration
        /// <summary>
        /// Wired to the form, the header panel, its label and dots image, and both field labels, so
        /// pressing any mouse button on any of them starts a drag. Screen coordinates from
        /// Cursor.Position are used instead of e.Location, which would be relative to whichever
        /// control raised the event.
        /// </summary>
        private void Configuration_MouseDown(object sender, MouseEventArgs e)
        {
            this.dragging = true;
            this.dragCursorPoint = Cursor.Position;  
            this.dragFormPoint = this.Location;  
        }

        private void Configuration_MouseUp(object sender, MouseEventArgs e)
        {
            dragging = false;
        }

        private void Configuration_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                // Example: the press is at cursor (500,300) with the form at (400,250); moving the
                // cursor to (520,310) gives dif (20,10), so Location becomes (420,260).
                Point dif = Point.Subtract(Cursor.Position, new Size(this.dragCursorPoint));
                this.Location = Point.Add(this.dragFormPoint, new Size(dif));
            }
        }
        #endregion Configuration

        #region Header

        private void pb_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion Header

        #region Properties

        #region check_user
        /// <summary>
        /// The form is hidden first and shown again only if there is no readable saved-details file
        /// or if the saved credentials fail verification. If the web service is unreachable, the
        /// form stays hidden and the user only sees a balloon tip.
        /// </summary>
        public void check_user()
        {
            this.Visible = false;
            if (CheckforDatFile())
            {
                if (Helper.webserviceconnectioncheck(JalbeLio.Properties.Settings.Default.AoaDashboard_aoabroadcast_AOADashBoardInfoService.ToString()))
                {
                    Presentation.IsLoggedIn = VerifyUserCredentials();
                    if (!Presentation.IsLoggedIn)
                    {
                        Visible = true;
                    }
                }
                else
                {
                    Presentation.frm_main.AOA_notify.ShowBalloonTip(10000, "AOA-Presentation", "Webservice is not available. Please contact AOA Support", ToolTipIcon.Error);
                }
            }
            else
            {
                Visible = true;
            }
        }
        #endregion check_user

        #region CheckforDatFile()
        /// <summary>
        /// Maps the decrypted entries by position: user name, password, dealership ID, user types,
        /// then the dlrSecured default flag. A shorter array leaves the later Presentation fields
        /// as they were, and extra entries are ignored. It returns true only when the details are
        /// non-null and nothing threw.
        /// </summary>
        private bool CheckforDatFile()
        {
            string[] details;
            bool status = false;
            try
            {
                AOADetailsWriter detailsWriter = new AOADetailsWriter();
                details = detailsWriter.GetDecryptedText();

                if (details != null)
                {
                    for (int i = 0; i < details.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                Presentation.UserName = details[i];
                                break;
                            case 1:
                                Presentation.PassWord = details[i];
                                break;
                            case 2:
                                Presentation.DealershipID = details[i];
                                break;
                            case 3:
                                Presentation.usertypes = details[i];
                                break;
                            case 4:
                                // Convert.ToBoolean throws on text other than True/False. The
                                // catch then returns false, but the fields assigned before that
                                // entry keep their new values.
                                Presentation.dlrSecuredDefaultFlag = Convert.ToBoolean(details[i]);
                                break;
                        }
                    }

                    txtUserName.Text = Presentation.UserName;
                    txtPwd.Text = Presentation.PassWord;

                    // The check-mark glyph on this button is the only UI state for the flag;
                    // dlrSecuredDefaultFlag_CheckedChanged reads it back to decide which way to
                    // toggle.
                    if (Presentation.dlrSecuredDefaultFlag)
                    {
                        btn_dlrSecuredDefault.Text = "✓";
                    }
                    else
                    {
                        btn_dlrSecuredDefault.Text = "";
                    }

                    status = true;
                }
                else
                {
                    status = false;
                }
                return status;
            }
            catch
            {
                return false;
            }

        }
        #endregion CheckforDatFile()

        #region VerifyUserCredentials()
        /// <summary>
        /// Returns false without calling the service when no user name is loaded. Any exception,
        /// including a null LoginData, is logged and also yields false.
        /// </summary>
        private bool VerifyUserCredentials()
        {
            bool loginstatus = false;

            if (!string.IsNullOrEmpty(Presentation.UserName))
            {
                try
                {
                    using AOADashBoardInfoService webservice = new AOADashBoardInfoService();

                    LoginData ld;
                    ld = webservice.GetPresentationLoginDetails(Presentation.UserName, Presentation.PassWord);

                    if (ld.LoginStatus)
                    {
                        loginstatus = true;
                    }
                }
                catch (Exception e)
                {
                    s_log.Error("Error in Configuration.cs --> VerifyUserCredentials() --> webservice.GetLoginDetails() return null object", e);
                }
            }
            return loginstatus;
        }
        #endregion VerifyUserCredentials()

        #endregion Properties

        #region Button Events

        #region btn_submit_Click(Login Button Action)

        /// <summary>
        /// Checks run in this order: empty UserID, empty password, network connectivity, service
        /// reachability, REST authentication, then service login. Every failure after the window is
        /// hidden shows it again, except a REST result other than Invalid or Inactive, which
        /// continues to the service check.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtUserName.Text))
            {
                MessageBox.Show("Please enter UserID :", "AOA Presentation");
                txtUserName.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(txtPwd.Text))
            {
                MessageBox.Show("Please enter Password :", "AOA Presentation");
                txtPwd.Focus();
                return;
            }

            if (PresentationMain.isConnected())
            {
                if (Helper.webserviceconnectioncheck(JalbeLio.Properties.Settings.Default.AoaDashboard_aoabroadcast_AOADashBoardInfoService.ToString()))
                {
                    try
                    {
                        string LoginAuthenticationurl = JalbeLio.Properties.Settings.Default.APIURL + "/AOAAdmin/LoginAuthenticate";
                        var LoginAuthenticate = new LoginAuthenticate();
                        string postData = String.Empty;
                        // The window is hidden before the request goes out. From here on, each
                        // failure branch must set Visible = true itself or the user is left with
                        // no login window.
                        this.Visible = false;

                        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(LoginAuthenticationurl);

                        LoginAuthenticate.userName = txtUserName.Text;
                        LoginAuthenticate.userPass = txtPwd.Text;
                        httpWebRequest.Method = "POST";
                        httpWebRequest.Accept = "application/json";
                        httpWebRequest.ContentType = "application/json";

                        // The serialized LoginAuthenticate object is wrapped under an "args" key,
                        // so the body has the form {"args":{...}}.
                        postData = "{\"args\":" + JsonConvert.SerializeObject(LoginAuthenticate) + "}";

                        using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                        {
                            streamWriter.Write(postData);
                        }
                        using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var Result = JsonConvert.DeserializeObject<LoginAuthenticateResult>(streamReader.ReadToEnd());
                            // Only the exact strings Invalid and Inactive stop the login here. Any
                            // other value, including a null result, falls through to the
                            // web-service check.
                            if (Result.result == "Invalid")
                            {
                                Visible = true;
                                MessageBox.Show("UserID or Password combination is wrong", "AOA Presentation");
                                txtUserName.Focus();
                                Presentation.IsLoggedIn = false;
                                return;
                            }
                            else if(Result.result == "Inactive")
                            {
                                Visible = true;
                                MessageBox.Show("Credentials are marked as Inactive.\r\nContact your Security Manager.", "AOA Presentation");                               
                                txtUserName.Focus();
                                Presentation.IsLoggedIn = false;
                                return;
                            }
                        }


                        using AOADashBoardInfoService webservice = new AOADashBoardInfoService();
                        LoginData ld = webservice.GetPresentationLoginDetails(txtUserName.Text, txtPwd.Text);

                        // The web service is the second gate: LoginStatus must be true even after
                        // the REST check passed. The DealershipId it returns becomes the stored
                        // dealership.
                        if (ld.LoginStatus)
                        {
                            //close the Settings Form if it is already open
                            foreach (Form open in Application.OpenForms)
                            {
                                // The loop exits right after Close because closing a form changes
                                // Application.OpenForms, and enumeration cannot go on over the
                                // changed collection. Only the first Settings form found is
                                // closed.
                                if (open is Settings)
                                {
                                    open.Close();
                                    break;
                                }
                            }

                            //close the Help Form if it is already open
                            foreach (Form open in Application.OpenForms)
                            {
                                if (open is PresentationHelp)
                                {
                                    open.Close();
                                    break;
                                }
                            }

                            Presentation.DealershipID = ld.DealershipId;
                            Presentation.UserName = this.txtUserName.Text;
                            Presentation.PassWord = this.txtPwd.Text;

                            AOADetailsWriter detailsWriter = new AOADetailsWriter();
                            // Writes all five fields, keeping the current user types and
                            // dlrSecured flag. CheckforDatFile then reads the file back, so the
                            // Presentation fields and text boxes reflect what was actually saved.
                            detailsWriter.WriteEncryptedText(this.txtUserName.Text, this.txtPwd.Text, Presentation.DealershipID, Presentation.usertypes, Presentation.dlrSecuredDefaultFlag);
                            CheckforDatFile();

                            Presentation.IsLoggedIn = true;

                            // An existing presentation view is closed before the main window
                            // activates the presentation window again.
                            if (Presentation.frm_PointOfSale != null)
                            {
                                Presentation.frm_PointOfSale.Close();
                            }
                            Presentation.frm_main.ActivatePresentationWindow();
                        }
                        else
                        {
                            Visible = true;
                            txtUserName.Text = LoginAuthenticate.userName;
                            txtPwd.Text = LoginAuthenticate.userPass;
                            MessageBox.Show("UserID or Password combination is wrong", "AOA Presentation");
                            txtUserName.Focus();
                            Presentation.IsLoggedIn = false;
                        }
                    }
                    catch (Exception excep)
                    {
                        // Any exception in the login sequence ends here and reshows the form with
                        // a generic connection message; this includes network errors, an
                        // unparsable JSON response, a null Result or a null LoginData.
                        s_log.Error("Error in Configuration.cs --> btn_submit_Click event --> webservice.GetLoginDetails()) return null object WriteEncryptedText()", excep);
                        Visible = true;
                        MessageBox.Show("Problem occurred in Web service Connection", "AOA Presentation");
                    }
                }
                else
                {
                    // The form was not hidden on this path, so it stays visible behind the
                    // message.
                    MessageBox.Show("Problem occurred in Web service Connection", "AOA Presentation");
                    return;
                }
            }
            else
            {
                // When offline, only a balloon tip appears; the form keeps its current visibility.
                Presentation.frm_main.AOA_notify.ShowBalloonTip(10000, "AOA-Presentation is now offline", "Check Internet Connection", ToolTipIcon.Error);
            }
        }
        #endregion btn_submit_Click(Login Button Action)


        private void linkChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog is modal and is disposed as soon as it closes.
            using (var changePasswordDialog = new ChangePasswordDialog())
            {
                changePasswordDialog.ShowDialog();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region btn_dlrSecured_Click
        private void btn_dlrSecured_Click(object sender, EventArgs e)
        {
            dlrSecured("Button");
        }
        #endregion btn_dlrSecured_Click

        #region dlrSecuredDefaultFlag_CheckedChanged
        /// <summary>
        /// Wired to the button's Click, not a checkbox; the button text is the state. It flips the
        /// glyph and Presentation.dlrSecuredDefaultFlag, then rewrites all five saved fields. If
        /// the write throws, the change to glyph and flag stays in memory but is not saved.
        /// </summary>
        private void dlrSecuredDefaultFlag_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AOADetailsWriter detailsWriter = new AOADetailsWriter();

                if (btn_dlrSecuredDefault.Text == "✓")
                {
                    btn_dlrSecuredDefault.Text = "";
                    Presentation.dlrSecuredDefaultFlag = false;
                }
                else
                {
                    btn_dlrSecuredDefault.Text = "✓";
                    Presentation.dlrSecuredDefaultFlag = true;
                }

                detailsWriter.WriteEncryptedText(Presentation.UserName, Presentation.PassWord, Presentation.DealershipID, Presentation.usertypes, Presentation.dlrSecuredDefaultFlag);
            }
            catch (Exception ex)
            {
                s_log.Error("Error in Configuration --> dlrSecuredDefaultFlag_CheckedChanged --> AOADetailsWriter.WriteEncryptedText [Write access problem]", ex);
            }
        }
        #endregion dlrSecuredDefaultFlag_CheckedChanged

        #region Configuration_VisibleChanged
        /// <summary>
        /// The theme is reapplied every time the form becomes visible, not only on first show. The
        /// classic theme uses the form's own dark header panel and flat buttons. Other themes use
        /// the base title bar and color the buttons from entry 3 of TitleBarMixColors.
        /// </summary>
        private void Configuration_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                XmlThemeLoader themeLoader = new XmlThemeLoader();
                themeLoader.ThemeForm = this;
                themeLoader.ApplyTheme(Path.Combine(Helper.FileRoot(), @"Skins\" + Properties.Settings.Default.AOA_Theme));
                if (themeLoader.classic)
                {
                    this.pan_Header.Visible = true;
                    this.btnCancel.BackColor = System.Drawing.Color.FromArgb(0, 174, 239);
                    this.btn_submit.BackColor = System.Drawing.Color.FromArgb(0, 174, 239);
                    this.btn_submit.FlatStyle = FlatStyle.Flat;
                    this.btnCancel.FlatStyle = FlatStyle.Flat;
                    this.btn_submit.ForeColor = headerlabel_color;
                    this.btnCancel.ForeColor = headerlabel_color;
                }
                else
                {
                    TitleBar.TitleBarCaptionColor = headerlabel_color;
                    
                    this.pan_Header.Visible = false;
                    this.btn_submit.FlatStyle = FlatStyle.Standard;
                    this.btnCancel.FlatStyle = FlatStyle.Standard;
                    
                    this.btn_submit.BackColor = TitleBar.TitleBarMixColors[3];
                    this.btnCancel.BackColor = TitleBar.TitleBarMixColors[3];
                    
                    this.btn_submit.ForeColor = headerlabel_color;
                    this.btnCancel.ForeColor = headerlabel_color;
                }
                this.lblUn.ForeColor = contentlabel_color;
                this.lblPwd.ForeColor = contentlabel_color;
                this.Opacity = 1.0;

                // Text boxes are refilled only from non-empty stored values, so an empty stored
                // name or password does not clear what the user typed.
                if (!string.IsNullOrEmpty(Presentation.UserName))
                {
                    txtUserName.Text = Presentation.UserName;
                }
                if (!string.IsNullOrEmpty(Presentation.PassWord))
                {
                    txtPwd.Text = Presentation.PassWord;
                }
            }
        }
        #endregion Configuration_VisibleChanged

        #region txtPwd_KeyDown
        private void txtPwd_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return in the password box calls the submit handler directly with the key
            // event as its arguments.
            if (e.KeyCode == Keys.Return)
            {
                btn_submit_Click(sender, e);
            }
        }
        #endregion txtPwd_KeyDown

        #region Close
        private void Close_form_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region ContextMenu_Configuration
        private void Configuration_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Right-click on the form, header or field labels opens the Close menu at the
                // screen cursor position.
                aoa_rightclick.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        #endregion ContextMenu_Configuration

        #region dlrSecured
        /// <summary>
        /// Leaving the user name box tries dlrSecured with whatever name is typed; a blank name
        /// does nothing.
        /// </summary>
        private void txtUserName_OnFocusOut(object sender, EventArgs e)
        {
            dlrSecured("OnFocusOut");
        }
        private void txtUserName_OnEnter(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                dlrSecured("OnEnter");
            }
        }
        /// <summary>
        /// The button entry point always calls the helper, even with a blank name; the other entry
        /// points need a non-whitespace user name. "Failed" is only logged. "OldLogin" means the
        /// name is not a dlrSecured user: the button shows a message, Enter moves focus to the
        /// password box, and focus-out does nothing. Any other result is used as the address to
        /// load.
        /// </summary>
        private void dlrSecured(string entryPoint)
        {
            if (entryPoint == "Button" || !string.IsNullOrWhiteSpace(txtUserName.Text))
            {
                string result = Helper.GetDlrSecuredAuthenticateLink(txtUserName.Text);
                if (result == "Failed")
                {
                    s_log.ErrorFormat("An error occurred when logging in. Please check the RestAPI logs.");
                }
                else if (result != "OldLogin")
                {
                    AOADetailsWriter detailsWriter = new AOADetailsWriter();
                    Presentation.UserName = txtUserName.Text;
                    // Only the user name is replaced; the stored password, dealership, user types
                    // and flag are written back unchanged.
                    detailsWriter.WriteEncryptedText(Presentation.UserName, Presentation.PassWord, Presentation.DealershipID, Presentation.usertypes, Presentation.dlrSecuredDefaultFlag);
                    if (Presentation.frm_PointOfSale != null)
                    {
                        Presentation.frm_PointOfSale.LoadAddress(result);
                    }
                    else
                    {
                        Presentation.frm_main.PointOfSale.Text = "Hide Presentation";
                        // A new view is created only when none exists. Its Disposed event is
                        // hooked to the main form's handler, and the main form's PointOfSale item
                        // is relabelled to match the shown view.
                        Presentation.frm_PointOfSale = new PresentationView(result);
                        Presentation.frm_PointOfSale.Show();
                        Presentation.frm_PointOfSale.Visible = true;
                        Presentation.frm_PointOfSale.Disposed += new EventHandler(Presentation.frm_main.PointOfSale_Closed);

                    }
                    // Close only hides this form because of OnFormClosing.
                    Close();
                }
                else
                {
                    if (entryPoint == "Button")
                    {
                        MessageBox.Show("User is not a dlrSecured user. Please type in a dlrSecured user before clicking the dlrSecured button.", "AOA Presentation");
                    }
                    else if (entryPoint == "OnEnter")
                    {
                        txtPwd.Focus();
                    }
                }
            }
         }
        #endregion dlrSecured

        #endregion Button Events
    }
}
