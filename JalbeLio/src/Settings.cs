/*
 * Runs a small always-on-top window for the dual-monitor display options: whether dual monitor is
 * on, which monitor is the main one and which is the customer one, the screen cover, the slideshow
 * delay and image fitting. Most control changes go straight into the shared
 * Presentation.dualMonitor object as the user makes them. Apply checks the delay, then saves
 * dualMonitor and the user settings. The _loading flag lets Settings_Load bind the combo boxes
 * without their selection handlers overwriting stored choices. The constructor subscribes to
 * dualMonitor events, and FormClosing calls dualMonitor.Load and removes those subscriptions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using JalbeLio;
using JalbeLio.Properties;
using AOAPresentationForm;
using AOAMonitorInterface;
using JalbeLio.Business;


namespace JalbeLio
{
  public partial class Settings
    : AOAForm
  {
    private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof (Settings));

    #region Component Designer declarations

    private Button btn_Cancel;
    private Button btn_submit;
    private Label lbl_deals_header;
    private Label lbl_transparency;
    /// <summary>
    /// True only while Settings_Load binds controls. The source and target handlers then write to
    /// dualMonitor only if it has no value yet, and the cover handler writes nothing.
    /// </summary>
    private bool _loading;
    private ContextMenuStrip aoa_rightclick;
    private ToolStripMenuItem Close_form;
    private Panel pan_Header;
    private PictureBox pb_Close;
    private Label lbl_header;
    private PictureBox pb_dots;
    /// <summary>
    /// Drag state: MouseDown records the screen cursor position and the form location, and
    /// MouseMove moves the form by the cursor's offset from that start.
    /// </summary>
    private bool dragging;
    private Point dragCursorPoint;
    private Point dragFormPoint;
    private CheckBox cb_DualMonitor_enable;
    private ComboBox cb_Mirror_Target_Monitor;
    private Label lbl_Mirror_Target_Monitor;
    private Label lbl_Mirror_Source_Monitor;
    private ComboBox cb_Mirror_Source_Monitor;
    private Label lbl_screenCover;
    private ComboBox cb_screenCover;
    private Button btn_LoadScreenCover;
    private Label lbl_slideshowdelay;
    private TextBox txt_SlideshowDelay;
    private CheckBox cb_use_slideshow_zoom;
    private Button btn_RemoveCover;

    #endregion

    public Settings()
    {
      InitializeComponent();
      TitleBar.TitleBarCaption = "SETTINGS";
      this.Load += new EventHandler(Settings_Load);

      this.Paint += new PaintEventHandler(Settings_Paint);

      this.ResumeLayout(false);
      Width = 127;
      // These two subscriptions on the shared dualMonitor are removed again in
      // Settings_FormClosing. Without that, the handlers would keep updating controls on a closed
      // form.
      Presentation.dualMonitor.DisplaySettingChanged += dualMonitor_DisplaySettingChanged;
      Presentation.dualMonitor.EnableChanged += dualMonitor_EnableChanged;
    }


    private void Settings_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Load is called before the handlers are detached, so any events it raises still reach this
      // form's handlers.
      Presentation.dualMonitor.Load();
      Presentation.dualMonitor.DisplaySettingChanged -= dualMonitor_DisplaySettingChanged;
      Presentation.dualMonitor.EnableChanged -= dualMonitor_EnableChanged;
    }

    /// <summary>
    /// Draws four white separator lines from x 4 to 115 at y 50, 80, 130 and 165. With only two
    /// points, DrawCurve draws a straight segment.
    /// </summary>
    private void Settings_Paint(object sender, PaintEventArgs e)
    {
      using Pen pen1 = new Pen(Color.White);
      Point[] pointsArray1 = { new Point(4, 50), new Point(115, 50)};
      Point[] pointsArray2 = { new Point(4, 80), new Point(115, 80) };
      Point[] pointsArray3 = { new Point(4, 130), new Point(115, 130) };
      Point[] pointsArray4 = { new Point(4, 165), new Point(115, 165) };

      e.Graphics.DrawCurve(pen1, pointsArray1);
      e.Graphics.DrawCurve(pen1, pointsArray2);
      e.Graphics.DrawCurve(pen1, pointsArray3);
      e.Graphics.DrawCurve(pen1, pointsArray4); 
    }

    private void pb_Close_Click(object sender, System.EventArgs e)
    {
      Close();
    }

    private void Settings_MouseDown(object sender, MouseEventArgs e)
    {
      dragging = true;
      dragCursorPoint = Cursor.Position;
      dragFormPoint = this.Location;
    }

    private void Settings_MouseUp(object sender, MouseEventArgs e)
    {
      dragging = false;
    }

    /// <summary>
    /// Example: the press is at cursor (500,300) with the form at (200,100). The cursor moves to
    /// (520,310), so dif is (20,10) and the form moves to (220,110).
    /// </summary>
    private void Settings_MouseMove(object sender, MouseEventArgs e)
    {
      if (dragging)
      {
        Point dif = Point.Subtract(Cursor.Position, new Size(dragCursorPoint));
        this.Location = Point.Add(dragFormPoint, new Size(dif));
      }
    }

    private void btn_Cancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    #region isNumeric

    /// <summary>
    /// With NumberStyles.Integer, "12" and "-5" pass, while "1.5" and "1,000" fail. Surrounding
    /// white space and a leading sign are allowed.
    /// </summary>
    public bool isNumeric(string val)
    {
      double result;
      return double.TryParse(val, NumberStyles.Integer, CultureInfo.CurrentCulture, out result);
    }
    #endregion
    
    private void btn_submit_Click(object sender, EventArgs e)
    {
      // Rejects an empty value, a non-integer, or anything below 1. The field is reset to "3" and
      // the method returns before anything is saved. "-5" fits the two-character MaxLength and
      // parses, but it fails the "< 1" test. MaxLength also keeps the value at or below 99.
      if (string.IsNullOrEmpty(txt_SlideshowDelay.Text) ||
        txt_SlideshowDelay.Text.Length == 0 || isNumeric(txt_SlideshowDelay.Text) == false ||
        Convert.ToInt32(txt_SlideshowDelay.Text) < 1)
      {
        txt_SlideshowDelay.Text = "3";
        MessageBox.Show("For Slideshow Delay option please enter integer value within range [1 to 99] seconds", "AOA Presentation Settings",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        txt_SlideshowDelay.Focus();
        return;
      }


      // The dualMonitor state is saved first, and then the delay and zoom values are written to
      // user settings and saved.
      Presentation.dualMonitor.Save();
      Properties.Settings.Default.slideshow_delay = Convert.ToInt32(txt_SlideshowDelay.Text);
      Properties.Settings.Default.use_screen_cover_slideshow_zoom = cb_use_slideshow_zoom.Checked;
      Properties.Settings.Default.Save();

      // Hiding and reshowing each other visible form raises VisibleChanged on it. This form is
      // excluded by the type test.
      foreach (Form form in Application.OpenForms)
      {
        if ((form.Visible) && (form is Settings == false))
        {
          form.Visible = false;
          form.Visible = true;
        }
      }

      // A failure while writing the details is only logged. The settings saved above stay saved,
      // and the user sees no message.
      try
      {
        AOADetailsWriter detailsWriter = new AOADetailsWriter();
        detailsWriter.WriteEncryptedText(Presentation.UserName, Presentation.PassWord, Presentation.DealershipID,
          Presentation.usertypes, Presentation.dlrSecuredDefaultFlag);
      }
      catch (Exception ex)
      {
        s_log.Error("Error in AOASetting --> btn_submit_click --> AOADetailsWriter.WriteEncryptedText [Write access problem]", ex);
      }
    }

    private void Errormsg()
    {
      MessageBox.Show("Problem occurred with Web service communication, please contact AOA Support.", "AOA Presentation");
    }

    #region ScreenCoverField

    /// <summary>
    /// Builds the cover list. Index 0 is "No Movie" with an empty value. Each cover path follows,
    /// shown as its file name without extension with underscores turned into spaces, so
    /// "Spring_Sale.mp4" shows as "Spring Sale". Returns the index of the entry whose path matches
    /// FlashScreenCover, ignoring case, or 0 if none matches. If two entries match, the last one
    /// wins.
    /// </summary>
    private int PopulateScreenCoverField()
    {
      List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();

      list.Add(new KeyValuePair<string, string>("No Movie", string.Empty));
      int index = 1, index_to_set = 0;
      foreach (var item in Presentation.dualMonitor.GetScreenCovers())
      {
        if (string.Compare(Presentation.dualMonitor.FlashScreenCover, item, true) == 0)
        {
          index_to_set = index;
        }
        list.Add(new KeyValuePair<string,string>(Path.GetFileNameWithoutExtension(item).Replace('_', ' '), item));
        ++index;
      }

      // Binding a new DataSource replaces all items and can change the selection. That is why
      // callers re-select an index afterwards.
      cb_screenCover.DataSource = list;
      cb_screenCover.DisplayMember = "Key";
      AOAFormHelper.AutoSizeDropWidth(cb_screenCover);
      return index_to_set;
    }
    #endregion

    #region FormVIewLoad

    /// <summary>
    /// Control values are filled with _loading set. The finally block then clears _loading and
    /// selects the stored monitor and cover. If a control already shows the wanted index, setting
    /// SelectedIndex raises no event, so the handler is called directly. This way each selection
    /// handler runs with _loading false.
    /// </summary>
    private void Settings_Load(object sender, EventArgs e)
    {
      int monitorIndex = -1, screen_index = -1;
      try
      {
        List<MonitorInfo> localMonitors = Presentation.dualMonitor.GetAvailableMirrorSources();
        uint? hashKeyMainMonitor = Presentation.dualMonitor.MirrorSource?.TargetId;

        _loading = true;

        cb_DualMonitor_enable.Checked = Presentation.dualMonitor.Enable;
        // Gives -1 when MirrorSource is null or not in the list. The finally block then leaves the
        // selection as binding set it.
        monitorIndex = localMonitors.FindIndex(X => (X.TargetId == hashKeyMainMonitor));
        cb_Mirror_Source_Monitor.DataSource = localMonitors;
        cb_Mirror_Source_Monitor.DisplayMember = "DisplayString";
        AOAFormHelper.AutoSizeDropWidth(cb_Mirror_Source_Monitor);
        screen_index = PopulateScreenCoverField();
        cb_screenCover.Enabled = Presentation.dualMonitor.Enable;
        txt_SlideshowDelay.Text = Properties.Settings.Default.slideshow_delay.ToString();
        cb_use_slideshow_zoom.Checked = Properties.Settings.Default.use_screen_cover_slideshow_zoom;
        // Delay and zoom are active only when a cover is set, it does not end in ".swf", and dual
        // monitor is checked. For example, "promo.swf" or "No Movie" disables both.
        txt_SlideshowDelay.Enabled = !string.IsNullOrEmpty(Presentation.dualMonitor.FlashScreenCover) &&
          !Presentation.dualMonitor.FlashScreenCover.EndsWith(".swf") && cb_DualMonitor_enable.Checked;
        // With AutoCheck false, clicks no longer toggle the box, and it keeps its current value.
        cb_use_slideshow_zoom.AutoCheck = !string.IsNullOrEmpty(Presentation.dualMonitor.FlashScreenCover) &&
          !Presentation.dualMonitor.FlashScreenCover.EndsWith(".swf") && cb_DualMonitor_enable.Checked;
      }
      finally
      {
        this._loading = false;
        if ((monitorIndex >= 0) && (monitorIndex < cb_Mirror_Source_Monitor.Items.Count))
        {
          if (cb_Mirror_Source_Monitor.SelectedIndex == monitorIndex)
          {
            cb_Mirror_Source_Monitor_SelectedIndexChanged(this, new EventArgs());
          }
          cb_Mirror_Source_Monitor.SelectedIndex = monitorIndex;
        }
        if ((screen_index >= 0) && (screen_index < cb_screenCover.Items.Count))
        {
          if (cb_screenCover.SelectedIndex == screen_index)
          {
            cb_screenCover_SelectedIndexChanged(this, new EventArgs());
          }
          cb_screenCover.SelectedIndex = screen_index;
        }
      }
    }
    #endregion

    /// <summary>
    /// Runs every time the form is shown. It loads the skin file named by AOA_Theme from the Skins
    /// folder under Helper.FileRoot and restyles the controls.
    /// </summary>
    private void Settings_VisibleChanged(object sender, EventArgs e)
    {
      if (Visible)
      {
        #region applyTheme
        {
          XmlThemeLoader themeLoader = new XmlThemeLoader();
          themeLoader.ThemeForm = this;
          string themeFile = Path.Combine(Helper.FileRoot(), @"Skins\" + Properties.Settings.Default.AOA_Theme);
          themeLoader.ApplyTheme(themeFile);

          // The classic skin shows the custom header panel and uses flat blue buttons. Other skins
          // hide the panel and take button colours from the title bar, using entry 3 of
          // TitleBarMixColors.
          if (themeLoader.classic == true)
          {
            pan_Header.Visible = true;
            btn_Cancel.BackColor = Color.FromArgb(0x0, 0xAE, 0xEF);
            btn_submit.BackColor = Color.FromArgb(0x0, 0xAE, 0xEF);
            btn_RemoveCover.BackColor = Color.FromArgb(0x0, 0xAE, 0xEF);
            btn_LoadScreenCover.BackColor = Color.FromArgb(0x0, 0xAE, 0xEF);
            btn_submit.FlatStyle = FlatStyle.Flat;
            btn_Cancel.FlatStyle = FlatStyle.Flat;
            btn_RemoveCover.FlatStyle = FlatStyle.Flat;
            btn_LoadScreenCover.FlatStyle = FlatStyle.Flat;
            btn_submit.ForeColor = contentlabel_color;
            btn_Cancel.ForeColor = contentlabel_color;
            btn_RemoveCover.ForeColor = contentlabel_color;
            btn_LoadScreenCover.ForeColor = contentlabel_color;
          }
          else
          {
            TitleBar.TitleBarCaptionColor = headerlabel_color;
            btn_submit.FlatStyle = FlatStyle.Standard;
            btn_Cancel.FlatStyle = FlatStyle.Standard;
            btn_LoadScreenCover.FlatStyle = FlatStyle.Standard;
            btn_RemoveCover.FlatStyle = FlatStyle.Standard;
            btn_Cancel.BackColor = TitleBar.TitleBarMixColors[3];
            btn_submit.BackColor = TitleBar.TitleBarMixColors[3];
            btn_LoadScreenCover.BackColor = TitleBar.TitleBarMixColors[3];
            btn_RemoveCover.BackColor = TitleBar.TitleBarMixColors[3];
            btn_Cancel.ForeColor = headerlabel_color;
            btn_submit.ForeColor = headerlabel_color;
            btn_LoadScreenCover.ForeColor = headerlabel_color;
            btn_RemoveCover.ForeColor = headerlabel_color;
            pan_Header.Visible = false;
          }


          // These label colours are set after either branch, so they apply for every skin.
          lbl_deals_header.ForeColor = subheaderlabel_color;

          lbl_transparency.ForeColor = contentlabel_color;
          lbl_Mirror_Target_Monitor.ForeColor = contentlabel_color;
          lbl_Mirror_Source_Monitor.ForeColor = contentlabel_color;
          cb_DualMonitor_enable.ForeColor = contentlabel_color;
          lbl_screenCover.ForeColor = contentlabel_color;
        }
        #endregion
      }
    }

    private void Close_form_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Bound to the form, header and title labels. A right click opens the Close menu at the
    /// cursor's screen position.
    /// </summary>
    private void Settings_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        aoa_rightclick.Show(Control.MousePosition.X, Control.MousePosition.Y);
      }
    }

    #region dualMonitorEventHandlers

    /// <summary>
    /// Recomputes which controls are enabled. While the displays are mirrored, the enable box and
    /// both monitor lists are locked. The main monitor can be changed only while dual monitor is
    /// off. The customer monitor can be changed only while it is on and targets exist. Turning it
    /// on needs at least one target in the list.
    /// </summary>
    private void dualMonitor_DisplaySettingChanged(object sender, JalbeLio.Business.DualMonitor.MirroringEventArgs e)
    {
      s_log.Info(String.Format("AOASettings.dualMonitor_DisplaySettingChanged({0}, {1})", sender.ToString(), e.IsMirrored));
      cb_DualMonitor_enable.Enabled = !e.IsMirrored && ( cb_Mirror_Target_Monitor.Items.Count > 0 );
      cb_Mirror_Source_Monitor.Enabled = !e.IsMirrored && !Presentation.dualMonitor.Enable;
      cb_Mirror_Target_Monitor.Enabled = !e.IsMirrored && Presentation.dualMonitor.Enable && ( cb_Mirror_Target_Monitor.Items.Count > 0 );
      cb_screenCover.Enabled = Presentation.dualMonitor.Enable;
      txt_SlideshowDelay.Enabled = !string.IsNullOrEmpty(Presentation.dualMonitor.FlashScreenCover) &&
        !Presentation.dualMonitor.FlashScreenCover.EndsWith(".swf") && cb_DualMonitor_enable.Checked;
      cb_use_slideshow_zoom.AutoCheck = !string.IsNullOrEmpty(Presentation.dualMonitor.FlashScreenCover) &&
        !Presentation.dualMonitor.FlashScreenCover.EndsWith(".swf") && cb_DualMonitor_enable.Checked;
    }

    /// <summary>
    /// Setting Checked raises CheckedChanged only if the value differs. The handler for it detaches
    /// this method while it writes Enable back.
    /// </summary>
    private void dualMonitor_EnableChanged(object sender, EventArgs e)
    {
      cb_DualMonitor_enable.Checked = Presentation.dualMonitor.Enable;
    }



    #endregion

    #region dualMonitorUIEvents

    /// <summary>
    /// The handler is detached while Enable is written, so dualMonitor's EnableChanged cannot set
    /// Checked again and re-enter this method.
    /// </summary>
    private void cb_DualMonitor_enable_CheckedChanged(object sender, EventArgs e)
    {
      Presentation.dualMonitor.EnableChanged -= dualMonitor_EnableChanged;
      Presentation.dualMonitor.Enable = cb_DualMonitor_enable.Checked;
      Presentation.dualMonitor.EnableChanged += dualMonitor_EnableChanged;
      dualMonitor_DisplaySettingChanged(this, new Business.DualMonitor.MirroringEventArgs( Presentation.dualMonitor.IsMirrored() ) );
    }

    /// <summary>
    /// Rebinds the customer-monitor list for the chosen main monitor and selects the stored target
    /// if it is in the new list. When no targets exist, the list is emptied and disabled. It ends
    /// by refreshing every enabled state.
    /// </summary>
    private void cb_Mirror_Source_Monitor_SelectedIndexChanged(object sender, EventArgs e)
    {
      MonitorInfo selectedMonitor = cb_Mirror_Source_Monitor.SelectedItem as MonitorInfo;
      int selectedTarget = -1;
      List<MonitorInfo> localMonitorList = new List<MonitorInfo>();

      if (_loading == false || (Presentation.dualMonitor.MirrorSource == null))
      {
        Presentation.dualMonitor.MirrorSource = selectedMonitor;
      }

      if (selectedMonitor != null)
      {
        localMonitorList = Presentation.dualMonitor.GetAvailableMirrorTargets(selectedMonitor);
        uint? hashKeyTagMonitor = Presentation.dualMonitor.MirrorTarget?.TargetId;
        selectedTarget = localMonitorList.FindIndex(x => (x.TargetId == hashKeyTagMonitor));
      }

      if (localMonitorList.Count > 0)
      {
        cb_Mirror_Target_Monitor.Enabled = Presentation.dualMonitor.Enable && !Presentation.dualMonitor.IsMirrored();
        cb_Mirror_Target_Monitor.DataSource = localMonitorList;
        cb_Mirror_Target_Monitor.DisplayMember = "DisplayString";
        if ((selectedTarget >= 0) && (selectedTarget < cb_Mirror_Target_Monitor.Items.Count))
        {
          cb_Mirror_Target_Monitor.SelectedIndex = selectedTarget;
        }
        AOAFormHelper.AutoSizeDropWidth(cb_Mirror_Target_Monitor);
      }
      else
      {
        cb_Mirror_Target_Monitor.Enabled = false;
        // DataSource must be cleared first, because WinForms throws when Items is changed on a
        // bound ComboBox.
        cb_Mirror_Target_Monitor.DataSource = null;
        cb_Mirror_Target_Monitor.Items.Clear();
      }
      dualMonitor_DisplaySettingChanged(this, new Business.DualMonitor.MirroringEventArgs(Presentation.dualMonitor.IsMirrored()));
    }

    private void cb_Mirror_Target_Monitor_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_loading == false || (Presentation.dualMonitor.MirrorTarget == null))
      {
        Presentation.dualMonitor.MirrorTarget = cb_Mirror_Target_Monitor.SelectedItem as MonitorInfo;
      }
    }

    /// <summary>
    /// A "No Movie" choice stores an empty path, which also disables the delay and zoom controls.
    /// </summary>
    private void cb_screenCover_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_loading == false && cb_screenCover.SelectedItem is KeyValuePair<string, string>)
      {
        var pathSelectedCover = (KeyValuePair<string, string>)cb_screenCover.SelectedItem;
        Presentation.dualMonitor.FlashScreenCover = pathSelectedCover.Value;
        txt_SlideshowDelay.Enabled = !string.IsNullOrEmpty(Presentation.dualMonitor.FlashScreenCover) &&
          !Presentation.dualMonitor.FlashScreenCover.EndsWith(".swf") && cb_DualMonitor_enable.Checked;
        cb_use_slideshow_zoom.AutoCheck = !string.IsNullOrEmpty(Presentation.dualMonitor.FlashScreenCover) &&
          !Presentation.dualMonitor.FlashScreenCover.EndsWith(".swf") && cb_DualMonitor_enable.Checked;
      }
    }

    /// <summary>
    /// ImportScreenCover returns an empty value when nothing is imported. Otherwise the folder is
    /// registered, and the list is rebuilt and searched for the entry whose path equals the
    /// returned path's parent directory, ignoring case. If no entry matches, the loop ends at
    /// Items.Count and the bounds check skips the selection.
    /// </summary>
    private void btn_LoadScreenCover_Click(object sender, EventArgs e)
    {
      var folder = Presentation.dualMonitor.ImportScreenCover(this);
      if (string.IsNullOrEmpty(folder) == false)
      {
        var reset_to_select_index = 0;
        Presentation.dualMonitor.RegisterScreenCoverImportFolder(folder);

        // Find item index in combobox corresponding to desired ScreenCover-Folder
        PopulateScreenCoverField();
        for (reset_to_select_index = 0; reset_to_select_index < cb_screenCover.Items.Count; reset_to_select_index++)
        {
          var selected_cover = cb_screenCover.Items[reset_to_select_index];
          if (selected_cover is KeyValuePair<string, string>)
          {
            if (string.Compare(((KeyValuePair<string, string>)selected_cover).Value,
              Path.GetDirectoryName(folder), true) == 0) break;
          }
        }

        if ((reset_to_select_index >= 0) && (reset_to_select_index < cb_screenCover.Items.Count))
        {
          if (cb_screenCover.SelectedIndex == reset_to_select_index)
          {
            cb_screenCover_SelectedIndexChanged(this, new EventArgs());
          }
          cb_screenCover.SelectedIndex = reset_to_select_index;
        }
      }
    }

    /// <summary>
    /// The zoom choice goes to dualMonitor at once. Apply also stores it in user settings.
    /// </summary>
    private void cb_use_slideshow_zoom_CheckedChanged(object sender, EventArgs e)
    {
      Presentation.dualMonitor.UpdateScreenCoverZoomSetting(cb_use_slideshow_zoom.Checked);
    }

    /// <summary>
    /// Deregisters the current cover. On success the list is rebuilt and reset to "No Movie".
    /// Otherwise a balloon tip is shown for 10000 ms.
    /// </summary>
    private void btn_RemoveCover_Click(object sender, EventArgs e)
    {
      if (Presentation.dualMonitor.DeRegisterScreenCoverImportFolder(Presentation.dualMonitor.FlashScreenCover))
      {
        PopulateScreenCoverField();
        cb_screenCover.SelectedIndex = 0;
      }
      else
      {
        Presentation.frm_main.AOA_notify.ShowBalloonTip(10000, "AOA Presentation", "This item cannot be removed.", ToolTipIcon.Info);
      }
    }
    #endregion
  }
}
