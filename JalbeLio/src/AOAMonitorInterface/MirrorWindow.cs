using System;
using System.Drawing;
using System.Windows.Forms;

namespace AOAMonitorInterface
{
    /// <summary>
    /// A borderless topmost window over one monitor that shows the picture of the source
    /// monitor, copied from the screen every 100 ms and fitted to the window.
    /// </summary>
    internal class MirrorWindow : Form
    {
        private readonly Rectangle _source;
        private readonly Bitmap _frame;
        private readonly Timer _timer = new Timer { Interval = 100 };

        public MirrorWindow(Rectangle source, Rectangle target)
        {
            _source = source;
            _frame = new Bitmap(source.Width, source.Height);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = target;
            TopMost = true;
            ShowInTaskbar = false;
            BackColor = Color.Black;
            DoubleBuffered = true;
            _timer.Tick += (s, e) =>
            {
                using (var g = Graphics.FromImage(_frame))
                {
                    g.CopyFromScreen(_source.Location, Point.Empty, _source.Size);
                }
                Invalidate();
            };
            _timer.Start();
        }

        /// <summary>
        /// A window may be shown or hidden from another thread (Display Settings' Apply hides and shows
        /// every open form); the change is carried out on the window's own thread, as Mono's X11 driver
        /// would otherwise wait for it there forever.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => SetVisibleCore(value)));
                return;
            }
            base.SetVisibleCore(value);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(_frame, ClientRectangle);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _timer.Dispose();
            _frame.Dispose();
            base.OnFormClosed(e);
        }
    }
}
