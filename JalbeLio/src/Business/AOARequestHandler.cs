/*
 * Changes how the embedded Chromium browser handles navigation and certificate errors. Mailto
 * links go to the operating system instead of loading in the page. Certificate errors are settled
 * on a worker thread according to the IgnoreCertificates setting.
 */
using CefSharp;
using CefSharp.Handler;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace JalbeLio.Business
{
    public class AOARequestHandler : RequestHandler
    {
        protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            if (request.Url.StartsWith("mailto:"))
            {
                Uri mailUri;
                // The prefix check is case-sensitive, so the URL is parsed again to confirm it is
                // an absolute mailto URI before Process.Start hands it to the registered mail
                // handler.
                if (Uri.TryCreate(request.Url, UriKind.Absolute, out mailUri) && mailUri.Scheme == Uri.UriSchemeMailto)
                {
                    Process.Start(mailUri.AbsoluteUri);
                }
                // Returning true cancels the navigation even when parsing fails, so a mailto URL
                // is never loaded in the page.
                return true;
            }

            return false; //Default behaviour
        }

        protected override bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            // Returning true below tells CEF that the callback will be completed later. The
            // decision runs on a worker thread, and the using block disposes the callback after
            // Continue.
            Task.Run(() =>
            {
                if (!callback.IsDisposed)
                {
                    using (callback)
                    {
                        if (Properties.Settings.Default.IgnoreCertificates)
                        {
                            callback.Continue(true);
                            return;
                        }
                        else
                        {
                            callback.Continue(false);
                        }
                    }
                }
            });
            return true;
        }
    }
}
