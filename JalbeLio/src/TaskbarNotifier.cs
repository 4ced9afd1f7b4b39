/*
 * Shows a borderless, always-on-top 250 by 80 notice with a bold title over its text, placed in
 * the bottom-right corner of the primary screen's working area, and closes it five seconds later.
 * The constructor wires the timer to Close; Show(title, content) fills both labels, places the
 * form, shows it, and only then starts the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalbeLio
{
    /// <summary>
    /// A small notice in the bottom-right corner of the working area that closes by itself.
    /// </summary>
    public class TaskbarNotifier : Form
    {
        private readonly Label lblTitle = new Label();
        private readonly Label lblContent = new Label();
        private readonly Timer closeTimer = new Timer();

        public TaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            Size = new Size(250, 80);

            lblTitle.Font = new Font(Font, FontStyle.Bold);
            lblTitle.SetBounds(10, 8, 230, 20);
            lblContent.SetBounds(10, 32, 230, 40);
            Controls.Add(lblTitle);
            Controls.Add(lblContent);

            closeTimer.Interval = 5000;
            closeTimer.Tick += (sender, e) => Close();
        }

        /// <summary>
        /// True lets the notice appear without taking focus from the window the user is working in.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void Show(string title, string content)
        {
            lblTitle.Text = title;
            lblContent.Text = content;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // For a working area whose right edge is 1920 and bottom edge is 1040, the form goes
            // to (1670, 960).
            Location = new Point(area.Right - Width, area.Bottom - Height);
            Show();
            closeTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not in Controls, so the base class's Dispose does not free it.
                closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
