using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace JalbeLio
{
    /// <summary>
    /// Changes a user's password through the REST API. Opened from the login window's "Change Password" link.
    /// </summary>
    public class ChangePasswordDialog : Form
    {
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(ChangePasswordDialog));

        private readonly TextBox txtUserName = new TextBox { Name = "txtUserName" };
        private readonly TextBox txtPwd = new TextBox { Name = "txtPwd", PasswordChar = '*' };
        private readonly TextBox txtNewPwd = new TextBox { Name = "txtNewPwd", PasswordChar = '*' };

        public ChangePasswordDialog()
        {
            Text = "Change Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 140);

            AddRow("UserID", txtUserName, 12);
            AddRow("Current Password", txtPwd, 40);
            AddRow("New Password", txtNewPwd, 68);

            var btnSave = new Button { Name = "btnSave", Text = "Save" };
            btnSave.SetBounds(132, 105, 75, 23);
            btnSave.Click += btnSave_Click;
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(213, 105, 75, 23);
            Controls.AddRange(new Control[] { btnSave, btnCancel });
            AcceptButton = btnSave;
            CancelButton = btnCancel;
        }

        private void AddRow(string caption, TextBox box, int top)
        {
            var label = new Label { Text = caption };
            label.SetBounds(12, top + 3, 110, 20);
            box.SetBounds(128, top, 160, 20);
            Controls.Add(label);
            Controls.Add(box);
        }

        private void btnSave_Click(object sender, EventArgs e)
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
            else if (string.IsNullOrEmpty(txtNewPwd.Text))
            {
                MessageBox.Show("Please enter New Password :", "AOA Presentation");
                txtNewPwd.Focus();
                return;
            }

            string url = Properties.Settings.Default.APIURL + "/AOAAdmin/SavePassword";
            try
            {
                var savePassword = new SavePassword { userName = txtUserName.Text, userPass = txtPwd.Text, newPass = txtNewPwd.Text };
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "POST";
                httpWebRequest.Accept = "application/json";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write("{\"args\":" + JsonConvert.SerializeObject(savePassword) + "}");
                }
                using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    var Result = JsonConvert.DeserializeObject<SavePasswordResult>(streamReader.ReadToEnd());
                    MessageBox.Show(Result.result.ResultMessage, "AOA Presentation");
                    if (Result.result.ResultStatus == "Success")
                    {
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat("Error occurred when calling RestAPI for Url: {0}. Exception: {1}", url, ex.ToString());
            }
        }
    }
}
