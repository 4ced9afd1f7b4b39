namespace JalbeLio
{
  partial class Settings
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
      this.btn_Cancel = new System.Windows.Forms.Button();
      this.btn_submit = new System.Windows.Forms.Button();
      this.lbl_deals_header = new System.Windows.Forms.Label();
      this.lbl_transparency = new System.Windows.Forms.Label();
      this.aoa_rightclick = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.Close_form = new System.Windows.Forms.ToolStripMenuItem();
      this.pan_Header = new System.Windows.Forms.Panel();
      this.pb_Close = new System.Windows.Forms.PictureBox();
      this.lbl_header = new System.Windows.Forms.Label();
      this.pb_dots = new System.Windows.Forms.PictureBox();
      this.cb_DualMonitor_enable = new System.Windows.Forms.CheckBox();
      this.cb_Mirror_Target_Monitor = new System.Windows.Forms.ComboBox();
      this.lbl_Mirror_Target_Monitor = new System.Windows.Forms.Label();
      this.lbl_Mirror_Source_Monitor = new System.Windows.Forms.Label();
      this.cb_Mirror_Source_Monitor = new System.Windows.Forms.ComboBox();
      this.lbl_screenCover = new System.Windows.Forms.Label();
      this.cb_screenCover = new System.Windows.Forms.ComboBox();
      this.btn_LoadScreenCover = new System.Windows.Forms.Button();
      this.lbl_slideshowdelay = new System.Windows.Forms.Label();
      this.txt_SlideshowDelay = new System.Windows.Forms.TextBox();
      this.cb_use_slideshow_zoom = new System.Windows.Forms.CheckBox();
      this.btn_RemoveCover = new System.Windows.Forms.Button();
      this.aoa_rightclick.SuspendLayout();
      this.pan_Header.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pb_Close)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pb_dots)).BeginInit();
      this.SuspendLayout();
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
      this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btn_Cancel.ForeColor = System.Drawing.Color.White;
      this.btn_Cancel.Location = new System.Drawing.Point(66, 273);
      this.btn_Cancel.Margin = new System.Windows.Forms.Padding(0);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(50, 23);
      this.btn_Cancel.TabIndex = 5;
      this.btn_Cancel.Text = "&Cancel";
      this.btn_Cancel.UseVisualStyleBackColor = false;
      this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
      // 
      // btn_submit
      // 
      this.btn_submit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
      this.btn_submit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btn_submit.Location = new System.Drawing.Point(10, 273);
      this.btn_submit.Margin = new System.Windows.Forms.Padding(0);
      this.btn_submit.Name = "btn_submit";
      this.btn_submit.Size = new System.Drawing.Size(50, 23);
      this.btn_submit.TabIndex = 4;
      this.btn_submit.Text = "&Apply";
      this.btn_submit.UseVisualStyleBackColor = false;
      this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
      // 
      // lbl_deals_header
      // 
      this.lbl_deals_header.AutoSize = true;
      this.lbl_deals_header.BackColor = System.Drawing.Color.Transparent;
      this.lbl_deals_header.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbl_deals_header.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(71)))), ((int)(((byte)(71)))));
      this.lbl_deals_header.Location = new System.Drawing.Point(8, 34);
      this.lbl_deals_header.Margin = new System.Windows.Forms.Padding(0);
      this.lbl_deals_header.Name = "lbl_deals_header";
      this.lbl_deals_header.Size = new System.Drawing.Size(112, 12);
      this.lbl_deals_header.TabIndex = 38;
      this.lbl_deals_header.Text = "DISPLAY SETTINGS";
      this.lbl_deals_header.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseClick);
      this.lbl_deals_header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseDown);
      this.lbl_deals_header.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseMove);
      this.lbl_deals_header.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseUp);
      // 
      // lbl_transparency
      // 
      this.lbl_transparency.AutoSize = true;
      this.lbl_transparency.BackColor = System.Drawing.Color.Transparent;
      this.lbl_transparency.Location = new System.Drawing.Point(95, 86);
      this.lbl_transparency.Margin = new System.Windows.Forms.Padding(0);
      this.lbl_transparency.Name = "lbl_transparency";
      this.lbl_transparency.Size = new System.Drawing.Size(0, 13);
      this.lbl_transparency.TabIndex = 40;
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
      // pan_Header
      // 
      this.pan_Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(57)))), ((int)(((byte)(61)))));
      this.pan_Header.Controls.Add(this.pb_Close);
      this.pan_Header.Controls.Add(this.lbl_header);
      this.pan_Header.Controls.Add(this.pb_dots);
      this.pan_Header.Location = new System.Drawing.Point(0, 0);
      this.pan_Header.Name = "pan_Header";
      this.pan_Header.Size = new System.Drawing.Size(135, 21);
      this.pan_Header.TabIndex = 49;
      this.pan_Header.Visible = false;
      this.pan_Header.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseClick);
      this.pan_Header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseDown);
      this.pan_Header.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseMove);
      this.pan_Header.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseUp);
      // 
      // pb_Close
      // 
      this.pb_Close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_Close.BackgroundImage")));
      this.pb_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.pb_Close.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pb_Close.Location = new System.Drawing.Point(110, 0);
      this.pb_Close.Name = "pb_Close";
      this.pb_Close.Size = new System.Drawing.Size(10, 19);
      this.pb_Close.TabIndex = 7;
      this.pb_Close.TabStop = false;
      this.pb_Close.Click += new System.EventHandler(this.pb_Close_Click);
      // 
      // lbl_header
      // 
      this.lbl_header.AutoSize = true;
      this.lbl_header.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbl_header.ForeColor = System.Drawing.SystemColors.ControlLightLight;
      this.lbl_header.Location = new System.Drawing.Point(10, 3);
      this.lbl_header.Name = "lbl_header";
      this.lbl_header.Size = new System.Drawing.Size(56, 14);
      this.lbl_header.TabIndex = 6;
      this.lbl_header.Text = "SETTINGS";
      this.lbl_header.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseClick);
      this.lbl_header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseDown);
      this.lbl_header.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseMove);
      this.lbl_header.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseUp);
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
      this.pb_dots.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseClick);
      this.pb_dots.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseDown);
      this.pb_dots.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseMove);
      this.pb_dots.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseUp);
      // 
      // cb_DualMonitor_enable
      // 
      this.cb_DualMonitor_enable.AutoSize = true;
      this.cb_DualMonitor_enable.BackColor = System.Drawing.Color.Transparent;
      this.cb_DualMonitor_enable.Location = new System.Drawing.Point(12, 49);
      this.cb_DualMonitor_enable.Name = "cb_DualMonitor_enable";
      this.cb_DualMonitor_enable.Size = new System.Drawing.Size(108, 17);
      this.cb_DualMonitor_enable.TabIndex = 59;
      this.cb_DualMonitor_enable.Text = "Use Dual Monitor";
      this.cb_DualMonitor_enable.UseVisualStyleBackColor = false;
      this.cb_DualMonitor_enable.CheckedChanged += new System.EventHandler(this.cb_DualMonitor_enable_CheckedChanged);
      // 
      // cb_Mirror_Target_Monitor
      // 
      this.cb_Mirror_Target_Monitor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_Mirror_Target_Monitor.FormattingEnabled = true;
      this.cb_Mirror_Target_Monitor.Location = new System.Drawing.Point(12, 126);
      this.cb_Mirror_Target_Monitor.Name = "cb_Mirror_Target_Monitor";
      this.cb_Mirror_Target_Monitor.Size = new System.Drawing.Size(104, 21);
      this.cb_Mirror_Target_Monitor.TabIndex = 60;
      this.cb_Mirror_Target_Monitor.SelectedIndexChanged += new System.EventHandler(this.cb_Mirror_Target_Monitor_SelectedIndexChanged);
      // 
      // lbl_Mirror_Target_Monitor
      // 
      this.lbl_Mirror_Target_Monitor.AutoSize = true;
      this.lbl_Mirror_Target_Monitor.BackColor = System.Drawing.Color.Transparent;
      this.lbl_Mirror_Target_Monitor.Location = new System.Drawing.Point(12, 110);
      this.lbl_Mirror_Target_Monitor.Name = "lbl_Mirror_Target_Monitor";
      this.lbl_Mirror_Target_Monitor.Size = new System.Drawing.Size(89, 13);
      this.lbl_Mirror_Target_Monitor.TabIndex = 61;
      this.lbl_Mirror_Target_Monitor.Text = "Customer Monitor";
      // 
      // lbl_Mirror_Source_Monitor
      // 
      this.lbl_Mirror_Source_Monitor.AutoSize = true;
      this.lbl_Mirror_Source_Monitor.BackColor = System.Drawing.Color.Transparent;
      this.lbl_Mirror_Source_Monitor.Location = new System.Drawing.Point(12, 69);
      this.lbl_Mirror_Source_Monitor.Name = "lbl_Mirror_Source_Monitor";
      this.lbl_Mirror_Source_Monitor.Size = new System.Drawing.Size(68, 13);
      this.lbl_Mirror_Source_Monitor.TabIndex = 62;
      this.lbl_Mirror_Source_Monitor.Text = "Main Monitor";
      // 
      // cb_Mirror_Source_Monitor
      // 
      this.cb_Mirror_Source_Monitor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_Mirror_Source_Monitor.FormattingEnabled = true;
      this.cb_Mirror_Source_Monitor.Location = new System.Drawing.Point(12, 86);
      this.cb_Mirror_Source_Monitor.Name = "cb_Mirror_Source_Monitor";
      this.cb_Mirror_Source_Monitor.Size = new System.Drawing.Size(104, 21);
      this.cb_Mirror_Source_Monitor.TabIndex = 63;
      this.cb_Mirror_Source_Monitor.SelectedIndexChanged += new System.EventHandler(this.cb_Mirror_Source_Monitor_SelectedIndexChanged);
      // 
      // lbl_screenCover
      // 
      this.lbl_screenCover.AutoSize = true;
      this.lbl_screenCover.BackColor = System.Drawing.Color.Transparent;
      this.lbl_screenCover.Location = new System.Drawing.Point(7, 157);
      this.lbl_screenCover.Name = "lbl_screenCover";
      this.lbl_screenCover.Size = new System.Drawing.Size(72, 13);
      this.lbl_screenCover.TabIndex = 64;
      this.lbl_screenCover.Text = "Screen Cover";
      // 
      // cb_screenCover
      // 
      this.cb_screenCover.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_screenCover.FormattingEnabled = true;
      this.cb_screenCover.Location = new System.Drawing.Point(12, 181);
      this.cb_screenCover.Name = "cb_screenCover";
      this.cb_screenCover.Size = new System.Drawing.Size(104, 21);
      this.cb_screenCover.TabIndex = 65;
      this.cb_screenCover.SelectedIndexChanged += new System.EventHandler(this.cb_screenCover_SelectedIndexChanged);
      // 
      // btn_LoadScreenCover
      // 
      this.btn_LoadScreenCover.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
      this.btn_LoadScreenCover.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btn_LoadScreenCover.Location = new System.Drawing.Point(89, 152);
      this.btn_LoadScreenCover.Name = "btn_LoadScreenCover";
      this.btn_LoadScreenCover.Size = new System.Drawing.Size(27, 23);
      this.btn_LoadScreenCover.TabIndex = 66;
      this.btn_LoadScreenCover.Text = "...";
      this.btn_LoadScreenCover.UseVisualStyleBackColor = false;
      this.btn_LoadScreenCover.Click += new System.EventHandler(this.btn_LoadScreenCover_Click);
      // 
      // lbl_slideshowdelay
      // 
      this.lbl_slideshowdelay.AutoSize = true;
      this.lbl_slideshowdelay.Location = new System.Drawing.Point(7, 233);
      this.lbl_slideshowdelay.Name = "lbl_slideshowdelay";
      this.lbl_slideshowdelay.Size = new System.Drawing.Size(85, 13);
      this.lbl_slideshowdelay.TabIndex = 67;
      this.lbl_slideshowdelay.Text = "Slideshow Delay";
      // 
      // txt_SlideshowDelay
      // 
      this.txt_SlideshowDelay.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.txt_SlideshowDelay.Location = new System.Drawing.Point(98, 233);
      this.txt_SlideshowDelay.MaxLength = 2;
      this.txt_SlideshowDelay.Name = "txt_SlideshowDelay";
      this.txt_SlideshowDelay.Size = new System.Drawing.Size(18, 13);
      this.txt_SlideshowDelay.TabIndex = 68;
      this.txt_SlideshowDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // cb_use_slideshow_zoom
      // 
      this.cb_use_slideshow_zoom.AutoSize = true;
      this.cb_use_slideshow_zoom.Location = new System.Drawing.Point(12, 250);
      this.cb_use_slideshow_zoom.Name = "cb_use_slideshow_zoom";
      this.cb_use_slideshow_zoom.Size = new System.Drawing.Size(74, 17);
      this.cb_use_slideshow_zoom.TabIndex = 69;
      this.cb_use_slideshow_zoom.Text = "Fit Images";
      this.cb_use_slideshow_zoom.UseVisualStyleBackColor = true;
      this.cb_use_slideshow_zoom.CheckedChanged += new System.EventHandler(this.cb_use_slideshow_zoom_CheckedChanged);
      // 
      // btn_RemoveCover
      // 
      this.btn_RemoveCover.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
      this.btn_RemoveCover.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btn_RemoveCover.Location = new System.Drawing.Point(10, 206);
      this.btn_RemoveCover.Margin = new System.Windows.Forms.Padding(0);
      this.btn_RemoveCover.Name = "btn_RemoveCover";
      this.btn_RemoveCover.Size = new System.Drawing.Size(106, 23);
      this.btn_RemoveCover.TabIndex = 70;
      this.btn_RemoveCover.Text = "Remove Folder";
      this.btn_RemoveCover.UseVisualStyleBackColor = false;
      this.btn_RemoveCover.Click += new System.EventHandler(this.btn_RemoveCover_Click);
      // 
      // Settings
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Black;
      this.ClientSize = new System.Drawing.Size(125, 303);
      this.ControlBox = false;
      this.Controls.Add(this.btn_RemoveCover);
      this.Controls.Add(this.cb_use_slideshow_zoom);
      this.Controls.Add(this.txt_SlideshowDelay);
      this.Controls.Add(this.lbl_slideshowdelay);
      this.Controls.Add(this.cb_Mirror_Source_Monitor);
      this.Controls.Add(this.cb_screenCover);
      this.Controls.Add(this.lbl_Mirror_Source_Monitor);
      this.Controls.Add(this.btn_LoadScreenCover);
      this.Controls.Add(this.lbl_Mirror_Target_Monitor);
      this.Controls.Add(this.pan_Header);
      this.Controls.Add(this.cb_Mirror_Target_Monitor);
      this.Controls.Add(this.lbl_screenCover);
      this.Controls.Add(this.cb_DualMonitor_enable);
      this.Controls.Add(this.lbl_transparency);
      this.Controls.Add(this.lbl_deals_header);
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.btn_submit);
      this.ForeColor = System.Drawing.Color.White;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(127, 305);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(127, 305);
      this.Name = "Settings";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.TopMost = true;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Settings_FormClosing);
      this.Load += new System.EventHandler(this.Settings_Load);
      this.VisibleChanged += new System.EventHandler(this.Settings_VisibleChanged);
      this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseClick);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseDown);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseMove);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Settings_MouseUp);
      this.aoa_rightclick.ResumeLayout(false);
      this.pan_Header.ResumeLayout(false);
      this.pan_Header.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pb_Close)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pb_dots)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
