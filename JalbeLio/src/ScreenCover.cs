using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AOAMonitorInterface;
using JalbeLio.Business;
using log4net;

namespace JalbeLio
{
    /// <summary>
    /// A black borderless topmost window over the customer monitor. It shows the images of the
    /// cover's folder one after another, every slideshow_delay seconds. FlashFile is a folder or
    /// an image file in the folder; a ".swf" cover has no player here and leaves the window black.
    /// While the monitor interface mirrors, the window hides itself.
    /// </summary>
    public class ScreenCover : Form
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(ScreenCover));
        private static readonly string[] s_imageExts = ".jpg|.jpeg|.png|.tiff|.gif".Split('|');

        public delegate void CoverDelegate();
        public CoverDelegate resetDelegate;
        public CoverDelegate showDelegate;
        public CoverDelegate hideDelegate;

        private readonly MonitorInterface _monitorInterface;
        // Ticks while the window is visible: hides it when mirroring, else moves the slideshow on.
        private readonly Timer _timer = new Timer { Interval = 500 };
        private Rectangle _bounds;
        private List<string> _images = new List<string>();
        private int _index;
        private Image _image;
        private bool _zoom;
        private DateTime _shownAt;

        public ScreenCover(Rectangle bounds, string flashFile, MonitorInterface monitorInterface)
        {
            _bounds = bounds;
            _monitorInterface = monitorInterface;
            FlashFile = flashFile;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
            TopMost = true;
            ShowInTaskbar = false;
            BackColor = Color.Black;
            UpdateZoomSetting(Properties.Settings.Default.use_screen_cover_slideshow_zoom);

            resetDelegate = Reset;
            showDelegate = () => Show(_bounds);
            hideDelegate = Hide;
            _timer.Tick += timer_Tick;
        }

        /// <summary>
        /// Read again by Reset.
        /// </summary>
        public string FlashFile { get; set; }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Lists the images of FlashFile's folder again and shows the first, or FlashFile itself
        /// when it is one of them.
        /// </summary>
        public void Reset()
        {
            _images = FindImages(FlashFile);
            s_log.InfoFormat("ScreenCover.Reset: {0} image(s) for [{1}]", _images.Count, FlashFile);
            ShowImage(Math.Max(0, _images.FindIndex(x => string.Compare(x, FlashFile, true) == 0)));
        }

        public void Show(Rectangle bounds)
        {
            _bounds = bounds;
            Bounds = bounds;
            Show();
        }

        /// <summary>
        /// Fitted to the screen when useZoom is set, else shown at its size and centred.
        /// </summary>
        public void UpdateZoomSetting(bool useZoom)
        {
            _zoom = useZoom;
            Invalidate();
        }

        /// <summary>
        /// Not double-buffered: Mono's buffer drops images drawn unscaled at the window's size or
        /// larger. Sizes are in pixels, since images may carry no resolution.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image == null)
                return;

            var size = _image.Size;
            if (_zoom)
            {
                var scale = Math.Min((float)ClientSize.Width / size.Width, (float)ClientSize.Height / size.Height);
                size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
            }
            e.Graphics.DrawImage(_image, new Rectangle((ClientSize.Width - size.Width) / 2, (ClientSize.Height - size.Height) / 2, size.Width, size.Height));
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            _timer.Enabled = Visible;
            base.OnVisibleChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
                _image?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (_monitorInterface.Mirrored)
            {
                Hide();
            }
            else if (_images.Count > 1 && (DateTime.Now - _shownAt).TotalSeconds >= Properties.Settings.Default.slideshow_delay)
            {
                ShowImage((_index + 1) % _images.Count);
            }
        }

        private void ShowImage(int index)
        {
            _image?.Dispose();
            _index = index;
            _image = index < _images.Count ? Image.FromFile(_images[index]) : null;
            _shownAt = DateTime.Now;
            Invalidate();
        }

        private static List<string> FindImages(string flashFile)
        {
            if (string.IsNullOrEmpty(flashFile) || flashFile.EndsWith(DualMonitor.c_screenCoverMovieExt, StringComparison.OrdinalIgnoreCase))
                return new List<string>();

            var folder = Directory.Exists(flashFile) ? flashFile : Path.GetDirectoryName(flashFile);
            if (!Directory.Exists(folder))
                return new List<string>();

            return Directory.GetFiles(folder).Where(x => s_imageExts.Contains(Path.GetExtension(x).ToLowerInvariant()))
                .OrderBy(x => x, StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
