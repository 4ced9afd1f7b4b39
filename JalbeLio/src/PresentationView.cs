using System.Drawing;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using JalbeLio.Business;

namespace JalbeLio
{
    /// <summary>
    /// The presentation window: a browser showing the web presentation. The browser's requests go
    /// through AOARequestHandler, and the page's script reaches the program through a CEFBoundObject
    /// bound under the name "cefBoundObject".
    /// </summary>
    public class PresentationView : Form
    {
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(PresentationView));

        private readonly ChromiumWebBrowser _browser;
        private Rectangle _normalBounds;

        public PresentationView(string address)
        {
            Text = Properties.Settings.Default.AppName;
            Icon = Properties.Resources.AoA_64x64;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(1024, 768);

            _browser = new ChromiumWebBrowser(address);
            _browser.Dock = DockStyle.Fill;
            _browser.RequestHandler = new AOARequestHandler();
            _browser.JavascriptObjectRepository.Register("cefBoundObject", new CEFBoundObject { Form = this, Browser = _browser }, isAsync: false);
            Controls.Add(_browser);
        }

        /// <summary>
        /// Shows the window, restores it when minimised and brings it to the front.
        /// </summary>
        public void BringToTop()
        {
            Show();
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            Activate();
            BringToFront();
        }

        public void LoadAddress(string address)
        {
            s_log.DebugFormat("Loading {0}", address);
            _browser.Load(address);
        }

        /// <summary>
        /// Full screen is borderless and covers the window's monitor; leaving it puts the window
        /// back where it was. The page's script calls this from the browser's thread.
        /// </summary>
        public void setFullScreen(bool fullScreen)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => setFullScreen(fullScreen)));
                return;
            }

            if (fullScreen == (FormBorderStyle == FormBorderStyle.None))
            {
                return;
            }

            if (fullScreen)
            {
                _normalBounds = Bounds;
                FormBorderStyle = FormBorderStyle.None;
                Bounds = Screen.FromControl(this).Bounds;
            }
            else
            {
                FormBorderStyle = FormBorderStyle.Sizable;
                Bounds = _normalBounds;
            }
        }
    }
}
