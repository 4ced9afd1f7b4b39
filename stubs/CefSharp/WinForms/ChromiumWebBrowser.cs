// Stand-in for CefSharp (embedded Chromium): the browser control. It runs no script and renders
// no HTML: it fetches each address over HTTP and shows the reply's text, so the program's request
// handler and bound objects are exercised and a screenshot shows what the server returned.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private bool _started;

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            BackColor = Color.White;
            ForeColor = Color.Black;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Address { get; private set; }
        public IRequestHandler RequestHandler { get; set; }
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        /// <summary>Scripts handed to ExecuteScriptAsync, in order: nothing runs them here.</summary>
        public List<string> ExecutedScripts { get; } = new List<string>();

        public void Load(string url)
        {
            // The handler is called with userGesture and isRedirect always false. HttpWebRequest
            // follows redirects on its own without asking the handler again, whereas CefSharp
            // calls OnBeforeBrowse for a redirect with isRedirect true.
            if (RequestHandler != null && RequestHandler.OnBeforeBrowse(this, null, null, new Request(url), false, false))
                return;

            Address = url;
            Task.Run(() =>
            {
                var text = Fetch(url);
                MethodInvoker show = () => { if (Address == url) Text = text; };
                if (IsHandleCreated)
                    BeginInvoke(show);
                else
                    show();
            });
        }

        /// <summary>
        /// CefSharp runs the script in the page's main frame.
        /// </summary>
        public void ExecuteScriptAsync(string script)
        {
            ExecutedScripts.Add(script);
        }

        /// <summary>The first navigation happens once the control is on screen.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!_started)
            {
                _started = true;
                Load(Address);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
        }

        private string Fetch(string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                    errors == SslPolicyErrors.None || AskCertificateError(url, errors);
                using (var response = request.GetResponse())
                    return Read(response);
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (ex.Response)
                    return Read(ex.Response);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        private static string Read(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        /// <summary>Goes on only when the handler answers the callback with Continue(true).</summary>
        private bool AskCertificateError(string url, SslPolicyErrors errors)
        {
            var code = errors == SslPolicyErrors.RemoteCertificateNameMismatch ? CefErrorCode.CertCommonNameInvalid : CefErrorCode.CertAuthorityInvalid;
            var callback = new RequestCallback();
            if (RequestHandler == null || !RequestHandler.OnCertificateError(this, null, code, url, null, callback))
                return false;
            callback.Answered.Wait();
            return callback.Allowed;
        }

        private class Request : IRequest
        {
            public Request(string url)
            {
                Url = url;
            }

            public string Url { get; }
        }

        private class RequestCallback : IRequestCallback
        {
            public readonly ManualResetEventSlim Answered = new ManualResetEventSlim();
            public bool Allowed;

            public bool IsDisposed { get; private set; }

            public void Continue(bool allow)
            {
                Allowed = allow;
                Answered.Set();
            }

            public void Dispose()
            {
                IsDisposed = true;
                Answered.Set();
            }
        }
    }
}
