namespace JalbeLio
{
    partial class Configuration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalbeLio.Configuration));
            this.pan_Header = new System.Windows.Forms.Panel();
            this.pb_close = new System.Windows.Forms.PictureBox();
            this.lbl_header = new System.Windows.Forms.Label();
            this.pb_dots = new System.Windows.Forms.PictureBox();
            this.linkChangePassword = new System.Windows.Forms.LinkLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btn_submit = new System.Windows.Forms.Button();
            this.btn_dlrSecured = new System.Windows.Forms.Button();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPwd = new System.Windows.Forms.Label();
            this.lblUn = new System.Windows.Forms.Label();
            this.btn_dlrSecuredDefault = new System.Windows.Forms.Button();
            this.lbl_dlrSecuredDefault = new System.Windows.Forms.Label();
            this.aoa_rightclick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Close_form = new System.Windows.Forms.ToolStripMenuItem();
            this.pan_Header.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_dots)).BeginInit();
            this.aoa_rightclick.SuspendLayout();
            this.SuspendLayout();
            // 
            // pan_Header
            // 
            this.pan_Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(57)))), ((int)(((byte)(61)))));
            this.pan_Header.Controls.Add(this.pb_close);
            this.pan_Header.Controls.Add(this.lbl_header);
            this.pan_Header.Controls.Add(this.pb_dots);
            this.pan_Header.Location = new System.Drawing.Point(0, 0);
            this.pan_Header.Name = "pan_Header";
            this.pan_Header.Size = new System.Drawing.Size(262, 21);
            this.pan_Header.TabIndex = 2;
            this.pan_Header.Visible = false;
            this.pan_Header.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseClick);
            this.pan_Header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseDown);
            this.pan_Header.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseMove);
            this.pan_Header.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseUp);
            // 
            // pb_close
            // 
            this.pb_close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_close.BackgroundImage")));
            this.pb_close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pb_close.Location = new System.Drawing.Point(245, 0);
            this.pb_close.Name = "pb_close";
            this.pb_close.Size = new System.Drawing.Size(10, 19);
            this.pb_close.TabIndex = 7;
            this.pb_close.TabStop = false;
            this.pb_close.Click += new System.EventHandler(this.pb_Close_Click);
            // 
            // lbl_header
            // 
            this.lbl_header.AutoSize = true;
            this.lbl_header.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_header.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lbl_header.Location = new System.Drawing.Point(10, 3);
            this.lbl_header.Name = "lbl_header";
            this.lbl_header.Size = new System.Drawing.Size(64, 14);
            this.lbl_header.TabIndex = 5;
            this.lbl_header.Text = "AOA LOGIN";
            this.lbl_header.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseClick);
            this.lbl_header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseDown);
            this.lbl_header.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseMove);
            this.lbl_header.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseUp);
            // 
            // pb_dots
            // 
            this.pb_dots.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_dots.BackgroundImage")));
            this.pb_dots.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_dots.Location = new System.Drawing.Point(0, 1);
            this.pb_dots.Name = "pb_dots";
            this.pb_dots.Size = new System.Drawing.Size(15, 20);
            this.pb_dots.TabIndex = 3;
            this.pb_dots.TabStop = false;
            this.pb_dots.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseClick);
            this.pb_dots.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseDown);
            this.pb_dots.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseMove);
            this.pb_dots.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseUp);
            // 
            // linkChangePassword
            // 
            this.linkChangePassword.AutoSize = true;
            this.linkChangePassword.Location = new System.Drawing.Point(10, 220);
            this.linkChangePassword.Name = "linkChangePassword";
            this.linkChangePassword.Size = new System.Drawing.Size(93, 13);
            this.linkChangePassword.LinkColor = System.Drawing.Color.White;
            this.linkChangePassword.TabIndex = 0;
            this.linkChangePassword.TabStop = true;
            this.linkChangePassword.Text = "Change Password";
            this.linkChangePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkChangePassword_LinkClicked);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(0, 174, 239);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(66, 190);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btn_submit
            // 
            this.btn_submit.BackColor = System.Drawing.Color.FromArgb(0, 174, 239);
            this.btn_submit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_submit.ForeColor = System.Drawing.Color.White;
            this.btn_submit.Location = new System.Drawing.Point(10, 190);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new System.Drawing.Size(50, 23);
            this.btn_submit.TabIndex = 3;
            this.btn_submit.Text = "&Login";
            this.btn_submit.UseVisualStyleBackColor = false;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // btn_dlrSecured
            // 
            this.btn_dlrSecured.BackColor = System.Drawing.Color.Transparent;
            this.btn_dlrSecured.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_dlrSecured.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_dlrSecured.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_dlrSecured.ForeColor = System.Drawing.Color.White;
            this.btn_dlrSecured.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_dlrSecured.Image = ((System.Drawing.Image)(resources.GetObject("dlrSecuredIcon")));
            this.btn_dlrSecured.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_dlrSecured.Location = new System.Drawing.Point(10, 125);
            this.btn_dlrSecured.Name = "btn_dlrSecured";
            this.btn_dlrSecured.Size = new System.Drawing.Size(155, 35);
            this.btn_dlrSecured.TabIndex = 3;
            this.btn_dlrSecured.Text = "&Sign in with dlrSecured";
            this.btn_dlrSecured.Click += new System.EventHandler(this.btn_dlrSecured_Click);
            this.btn_dlrSecured.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // btn_dlrSecuredDefault
            // 
            this.btn_dlrSecuredDefault.BackColor = System.Drawing.Color.Transparent;
            this.btn_dlrSecuredDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_dlrSecuredDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_dlrSecuredDefault.ForeColor = System.Drawing.Color.White;
            this.btn_dlrSecuredDefault.Location = new System.Drawing.Point(10, 167);
            this.btn_dlrSecuredDefault.Name = "btn_dlrSecuredDefault";
            this.btn_dlrSecuredDefault.Size = new System.Drawing.Size(15, 15);
            this.btn_dlrSecuredDefault.TabIndex = 4;
            this.btn_dlrSecuredDefault.Text = "";
            this.btn_dlrSecuredDefault.Click += new System.EventHandler(this.dlrSecuredDefaultFlag_CheckedChanged);
            // 
            // lbl_dlrSecuredDefault
            // 
            this.lbl_dlrSecuredDefault.AutoSize = true;
            this.lbl_dlrSecuredDefault.BackColor = System.Drawing.Color.Transparent;
            this.lbl_dlrSecuredDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_dlrSecuredDefault.ForeColor = System.Drawing.Color.White;
            this.lbl_dlrSecuredDefault.Location = new System.Drawing.Point(25, 168);
            this.lbl_dlrSecuredDefault.Name = "lbl_dlrSecuredDefault";
            this.lbl_dlrSecuredDefault.Size = new System.Drawing.Size(241, 17);
            this.lbl_dlrSecuredDefault.TabIndex = 4;
            this.lbl_dlrSecuredDefault.Text = "Default this device to dlrSecured Identity Login";
            // 
            // txtPwd
            // 
            this.txtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPwd.Location = new System.Drawing.Point(11, 98);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(105, 20);
            this.txtPwd.TabIndex = 2;
            this.txtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPwd_KeyDown);
            // 
            // txtUserName
            // 
            this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserName.Location = new System.Drawing.Point(11, 51);
            this.txtUserName.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(105, 20);
            this.txtUserName.TabIndex = 1;
            this.txtUserName.LostFocus += new System.EventHandler(this.txtUserName_OnFocusOut);
            this.txtUserName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUserName_OnEnter);
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.BackColor = System.Drawing.Color.Transparent;
            this.lblPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPwd.ForeColor = System.Drawing.Color.White;
            this.lblPwd.Location = new System.Drawing.Point(7, 82);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(70, 13);
            this.lblPwd.TabIndex = 14;
            this.lblPwd.Text = "PASSWORD";
            this.lblPwd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseClick);
            this.lblPwd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseDown);
            this.lblPwd.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseMove);
            this.lblPwd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseUp);
            // 
            // lblUn
            // 
            this.lblUn.AutoSize = true;
            this.lblUn.BackColor = System.Drawing.Color.Transparent;
            this.lblUn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUn.ForeColor = System.Drawing.Color.White;
            this.lblUn.Location = new System.Drawing.Point(8, 34);
            this.lblUn.Name = "lblUn";
            this.lblUn.Size = new System.Drawing.Size(71, 13);
            this.lblUn.TabIndex = 13;
            this.lblUn.Text = "UserID";
            this.lblUn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseClick);
            this.lblUn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseDown);
            this.lblUn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseMove);
            this.lblUn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseUp);
            // 
            // aoa_rightclick
            // 
            this.aoa_rightclick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Close_form});
            this.aoa_rightclick.Name = "aoa_rightclick";
            this.aoa_rightclick.Size = new System.Drawing.Size(104, 26);
            // 
            // Close_form
            // 
            this.Close_form.Name = "Close_form";
            this.Close_form.Size = new System.Drawing.Size(103, 22);
            this.Close_form.Text = "&Close";
            this.Close_form.Click += new System.EventHandler(this.Close_form_Click);
            // 
            // Configuration
            // 
            this.AcceptButton = this.btn_submit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(260, 250);
            this.ControlBox = false;
            this.Controls.Add(this.linkChangePassword);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.btn_dlrSecured);
            this.Controls.Add(this.btn_submit);
            this.Controls.Add(this.btn_dlrSecuredDefault);
            this.Controls.Add(this.lblPwd);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.pan_Header);
            this.Controls.Add(this.lblUn);
            this.Controls.Add(this.lbl_dlrSecuredDefault);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximumSize = new System.Drawing.Size(262, 250);
            this.MinimumSize = new System.Drawing.Size(262, 250);
            this.Name = "Configuration";
            this.Opacity = 0.9D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.Configuration_VisibleChanged);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Configuration_MouseUp);
            this.pan_Header.ResumeLayout(false);
            this.pan_Header.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_dots)).EndInit();
            this.aoa_rightclick.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel pan_Header;
        private System.Windows.Forms.PictureBox pb_dots;
        private System.Windows.Forms.LinkLabel linkChangePassword;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btn_submit;
        private System.Windows.Forms.Button btn_dlrSecured;
        private System.Windows.Forms.Button btn_dlrSecuredDefault;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPwd;
        private System.Windows.Forms.Label lblUn;
        private System.Windows.Forms.Label lbl_header;
        private System.Windows.Forms.Label lbl_dlrSecuredDefault;
        private System.Windows.Forms.PictureBox pb_close;
        private System.Windows.Forms.ContextMenuStrip aoa_rightclick;
        private System.Windows.Forms.ToolStripMenuItem Close_form;
    }
}
