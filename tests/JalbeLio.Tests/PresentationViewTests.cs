/*
 * Drives the presentation window against the back-end's pages by calling its bound script object
 * directly and checking the window and browser that result. Each test calls Open first, which
 * builds a PresentationView, shows it, and takes its only ChromiumWebBrowser and the only object
 * in that browser's script object repository; _view, _browser and _page are null until then. The
 * tests check border style, bounds, state, browser address, stored credentials, mail links and
 * certificate answers. WaitForPage compares the page the browser shows with what the server
 * returns for the same address. Dispose closes the window, clears the static credentials and
 * restores the two saved settings, so the next test starts from the same values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using JalbeLio.Business;
using Xunit;

namespace JalbeLio.Tests
{
    /// <summary>
    /// The presentation window with the back-end stand-in's pages. The bound object is called as
    /// the page's script calls it: through the browser's object repository.
    /// </summary>
    [Collection("backend")]
    public class PresentationViewTests : IDisposable
    {
        /// <summary>
        /// Base address of the presentation pages, read from settings on every use.
        /// </summary>
        private static string V5 => Properties.Settings.Default.AoaPresentation_V5Url;
        /// <summary>
        /// Captured when xUnit builds the instance for a test, so Dispose puts back the value that
        /// was there before this test.
        /// </summary>
        private readonly string _savedConnInfo = Properties.Settings.Default.AOAConnInfo;
        private readonly bool _savedIgnoreCertificates = Properties.Settings.Default.IgnoreCertificates;
        /// <summary>
        /// Set by Open; the null-conditional calls in Dispose cover a test that failed before
        /// opening a window.
        /// </summary>
        private PresentationView _view;
        private ChromiumWebBrowser _browser;
        private CEFBoundObject _page;

        public PresentationViewTests(BackendFixture backend)
        {
            // As Presentation.Main does before any window opens.
            if (Presentation.dualMonitor == null)
            {
                // Created only when still null, so a DualMonitor set up earlier in the process is
                // kept.
                Presentation.dualMonitor = new DualMonitor();
            }
        }

        public void Dispose()
        {
            _view?.Close();
            _view?.Dispose();
            Presentation.UserName = string.Empty;
            Presentation.PassWord = string.Empty;
            // Written through the settings indexer, as the certificate test sets it. Save persists
            // the restored values rather than the test's values.
            Properties.Settings.Default["IgnoreCertificates"] = _savedIgnoreCertificates;
            Properties.Settings.Default.AOAConnInfo = _savedConnInfo;
            Properties.Settings.Default.Save();
        }

        [Fact]
        public void StartConfigurationGoesFullScreenAndRestartGoesBackToMake()
        {
            // The bounds are taken before full screen, so the test can check that Restart returns
            // to exactly these bounds.
            Open(V5 + "/Login/Login?username=sales1&password=pass1&rememberme=true");
            var normal = _view.Bounds;

            _page.StartConfiguration();
            Assert.Equal(FormBorderStyle.None, _view.FormBorderStyle);
            // Full screen here means the whole bounds of the screen holding the window, not only
            // its working area.
            Assert.Equal(Screen.FromControl(_view).Bounds, _view.Bounds);

            _page.Restart();
            Assert.Equal(FormBorderStyle.Sizable, _view.FormBorderStyle);
            Assert.Equal(normal, _view.Bounds);
            Assert.Equal(CEFBoundObject.PresentationState.VehicleSelection, _page.State);
            // The address is checked at once, before loading ends; WaitForPage then checks the
            // content that arrives.
            Assert.Equal(V5 + "/Make", _browser.Address);
            WaitForPage(V5 + "/Make");
        }

        [Fact]
        public void OpenReceiptLeavesFullScreenAndLoadsTheReceipt()
        {
            Open(V5 + "/Make");
            _page.StartConfiguration();

            _page.OpenReceipt("1001", "print");

            // The receipt address is the assets URL plus the deal id and action: "1001" and
            // "print" give admin/receipt.asp?dealID=1001&Flashaction=print.
            var receipt = Properties.Settings.Default.AoaPresentation_AssetsURL + "admin/receipt.asp?dealID=1001&Flashaction=print";
            Assert.Equal(FormBorderStyle.Sizable, _view.FormBorderStyle);
            Assert.Equal(receipt, _browser.Address);
            WaitForPage(receipt);
        }

        [Fact]
        public void PassedCredentialsAreSavedAndPushedToThePage()
        {
            Open(V5 + "/Make");
            Presentation.UserName = "before";

            // Before PassCredentials has run, saving leaves the static user name as it was.
            _page.SaveCredentials();
            Assert.Equal("before", Presentation.UserName);

            _page.PassCredentials("sales1", "pa'ss1");
            _page.SaveCredentials();
            // Reads back what SaveCredentials stored: entry 0 is the user name and entry 1 is the
            // password.
            var stored = new AOADetailsWriter().GetDecryptedText();
            Assert.Equal("sales1", stored[0]);
            Assert.Equal("pa'ss1", stored[1]);

            _page.PushCredentials();
            // The apostrophe in the password is sent as \' so the single-quoted script string is
            // not cut short; Last() is the most recent script the browser ran.
            Assert.Equal(@"document.getElementById('username').value = 'sales1'; document.getElementById('password').value = 'pa\'ss1';", _browser.ExecutedScripts.Last());
        }

        [Fact]
        public void MailtoLinkIsNotLoaded()
        {
            Open(V5 + "/Make");

            // The link goes to Process.Start; where no mail program is installed that throws.
            var error = Record.Exception(() => _browser.Load("mailto:sales@localhost"));

            // Either outcome passes; the message carries the exception text if another kind was
            // thrown.
            Assert.True(error == null || error is Win32Exception, error?.ToString());
            // An unchanged address shows the browser did not navigate to the mailto link.
            Assert.Equal(V5 + "/Make", _browser.Address);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CertificateErrorContinuesOnlyWhenIgnoringCertificates(bool ignore)
        {
            Properties.Settings.Default["IgnoreCertificates"] = ignore;
            Open(V5 + "/Make");
            var callback = new Callback();

            // The handler is called directly with null browser interface and SSL info, as the test
            // needs only the error code and the callback.
            var handled = _browser.RequestHandler.OnCertificateError(_browser, null, CefErrorCode.CertAuthorityInvalid, "https://localhost/", null, callback);

            Assert.True(handled);
            // Answered is set only when the handler disposes the callback, so this wait of up to 5
            // seconds covers an answer given on another thread.
            Assert.True(callback.Answered.Wait(5000));
            Assert.Equal(ignore, callback.Allowed);
            Assert.True(callback.IsDisposed);
        }

        private void Open(string address)
        {
            _view = new PresentationView(address);
            _view.Show();
            // Single fails the test if the form holds no browser or more than one.
            _browser = _view.Controls.OfType<ChromiumWebBrowser>().Single();
            // The window registers exactly one bound object; it is the object the page's script
            // calls.
            _page = (CEFBoundObject)_browser.JavascriptObjectRepository.Objects.Values.Single();
        }

        /// <summary>Pumps the window until the browser shows what the server returns for the address.</summary>
        private void WaitForPage(string address)
        {
            // The expected text is fetched separately from the server, error pages included.
            var expected = Get(address);
            var watch = Stopwatch.StartNew();
            // Polls every 20 ms for up to 10 seconds. DoEvents pumps the window's messages so the
            // browser can update its Text while this thread waits; after a timeout the assertion
            // below reports the mismatch.
            while (_browser.Text != expected && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(expected, _browser.Text);
        }

        private static string Get(string address)
        {
            using (var client = new WebClient())
            {
                try
                {
                    // A successful reply returns its body directly.
                    return client.DownloadString(address);
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    // With an error status the server's body is still returned, so error pages
                    // compare too; a WebException with no response, such as a refused connection,
                    // is not caught.
                    using (var reader = new System.IO.StreamReader(ex.Response.GetResponseStream()))
                        return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Records how the request handler answers a certificate error.
        /// </summary>
        private class Callback : IRequestCallback
        {
            public readonly ManualResetEventSlim Answered = new ManualResetEventSlim();
            public bool Allowed;
            public bool IsDisposed { get; private set; }

            /// <summary>
            /// Only stores the answer; the wait in the test ends when Dispose runs.
            /// </summary>
            public void Continue(bool allow)
            {
                Allowed = allow;
            }

            // The handler answers, then disposes the callback.
            public void Dispose()
            {
                IsDisposed = true;
                Answered.Set();
            }
        }
    }
}
