namespace JalbeLio
{
    partial class PresentationMain
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip AOATrayMenu;
        private System.Windows.Forms.ToolStripMenuItem Configuration;
        private System.Windows.Forms.ToolStripMenuItem Logout_Exit;
        public System.Windows.Forms.ToolTip aoa_tooltip;
        public System.Windows.Forms.NotifyIcon AOA_notify;
        private System.Windows.Forms.Button btn_shoforms;
        private System.Windows.Forms.ToolStripMenuItem AOASettings;
        public System.Windows.Forms.Timer Userrefresh_timer;
        public System.Windows.Forms.Timer Trefresh;
        private System.Windows.Forms.ToolStripMenuItem CheckForUpdates;
        private System.Windows.Forms.ToolStripMenuItem AboutAOAPresentation;
        private System.Windows.Forms.ToolStripMenuItem displaySetting;
        private System.Windows.Forms.ToolStripMenuItem startOnBootToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem PointOfSale;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AOATrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PointOfSale = new System.Windows.Forms.ToolStripMenuItem();
            this.Configuration = new System.Windows.Forms.ToolStripMenuItem();
            this.AOASettings = new System.Windows.Forms.ToolStripMenuItem();
            this.displaySetting = new System.Windows.Forms.ToolStripMenuItem();
            this.startOnBootToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutAOAPresentation = new System.Windows.Forms.ToolStripMenuItem();
            this.Logout_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.AOA_notify = new System.Windows.Forms.NotifyIcon(this.components);
            this.aoa_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.btn_shoforms = new System.Windows.Forms.Button();
            this.Trefresh = new System.Windows.Forms.Timer(this.components);
            this.Userrefresh_timer = new System.Windows.Forms.Timer(this.components);
            this.AOATrayMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // AOATrayMenu
            // 
            this.AOATrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PointOfSale,
            this.Configuration,
            this.AOASettings,
            this.CheckForUpdates,
            this.AboutAOAPresentation,
            this.Logout_Exit});
            this.AOATrayMenu.Name = "sytemtraymenu";
            this.AOATrayMenu.ShowCheckMargin = true;
            this.AOATrayMenu.ShowImageMargin = false;
            this.AOATrayMenu.Size = new System.Drawing.Size(221, 158);
            this.AOATrayMenu.Text = "menu";
            this.AOATrayMenu.Opening += new System.ComponentModel.CancelEventHandler(this.AOATrayMenu_Opening);
            // 
            // PointOfSale
            // 
            this.PointOfSale.Name = "PointOfSale";
            this.PointOfSale.Size = new System.Drawing.Size(220, 22);
            this.PointOfSale.Text = "Show Presentation";
            this.PointOfSale.Click += new System.EventHandler(this.PointOfSale_TogglePresentation);
            // 
            // Configuration
            // 
            this.Configuration.Name = "Configuration";
            this.Configuration.Size = new System.Drawing.Size(220, 22);
            this.Configuration.Text = "Login As";
            this.Configuration.Click += new System.EventHandler(this.Configuration_Click);
            // 
            // AOASettings
            // 
            this.AOASettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displaySetting,
            this.startOnBootToolStripMenuItem});
            this.AOASettings.Name = "AOASettings";
            this.AOASettings.Size = new System.Drawing.Size(220, 22);
            this.AOASettings.Text = "Advanced Settings";
            // 
            // displaySetting
            // 
            this.displaySetting.Name = "displaySetting";
            this.displaySetting.Size = new System.Drawing.Size(247, 22);
            this.displaySetting.Text = "Display Settings";
            this.displaySetting.Click += new System.EventHandler(this.AOASettings_Click);
            // 
            // startOnBootToolStripMenuItem
            // 
            this.startOnBootToolStripMenuItem.Name = "startOnBootToolStripMenuItem";
            this.startOnBootToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.startOnBootToolStripMenuItem.Text = "Restart If Up When PC Shut Down";
            this.startOnBootToolStripMenuItem.Click += new System.EventHandler(this.startOnBootToolStripMenuItem_Click);
            // 
            // CheckForUpdates
            // 
            this.CheckForUpdates.Name = "CheckForUpdates";
            this.CheckForUpdates.Size = new System.Drawing.Size(220, 22);
            this.CheckForUpdates.Text = "Check for Updates";
            this.CheckForUpdates.Click += new System.EventHandler(this.Check_for_Updates_Click);
            // 
            // AboutAOAPresentation
            // 
            this.AboutAOAPresentation.Name = "AboutAOAPresentation";
            this.AboutAOAPresentation.Size = new System.Drawing.Size(220, 22);
            this.AboutAOAPresentation.Text = "About AOA Presentation";
            this.AboutAOAPresentation.Click += new System.EventHandler(this.AboutAOAPresentation_Click);
            // 
            // Logout_Exit
            // 
            this.Logout_Exit.Name = "Logout_Exit";
            this.Logout_Exit.Size = new System.Drawing.Size(220, 22);
            this.Logout_Exit.Text = "Logout && Exit";
            this.Logout_Exit.Click += new System.EventHandler(this.Logout_Exit_Click);
            // 
            // AOA_notify
            // 
            this.AOA_notify.ContextMenuStrip = this.AOATrayMenu;
            this.AOA_notify.Text = "AOA Notify";
            this.AOA_notify.Visible = true;
            // 
            // aoa_tooltip
            // 
            this.aoa_tooltip.IsBalloon = true;
            // 
            // btn_shoforms
            // 
            this.btn_shoforms.Location = new System.Drawing.Point(0, 0);
            this.btn_shoforms.Name = "btn_shoforms";
            this.btn_shoforms.Size = new System.Drawing.Size(75, 23);
            this.btn_shoforms.TabIndex = 1;
            // 
            // PresentationMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(291, 174);
            this.ControlBox = false;
            this.Controls.Add(this.btn_shoforms);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "PresentationMain";
            this.Opacity = 0D;
            this.TransparencyKey = System.Drawing.Color.Transparent;
            this.AOATrayMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
