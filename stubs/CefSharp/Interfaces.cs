// Stand-in for CefSharp (embedded Chromium): the browser types the request handler receives.
using System;

namespace CefSharp
{
    public interface IWebBrowser
    {
        string Address { get; }
        void Load(string url);
    }

    // Nothing here reads the browser, frame or certificate details: the stand-in passes null for them.
    public interface IBrowser
    {
    }

    public interface IFrame
    {
    }

    public interface ISslInfo
    {
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface IRequestCallback : IDisposable
    {
        bool IsDisposed { get; }
        void Continue(bool allow);
    }

    // What ChromiumWebBrowser asks about each navigation.
    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);
        bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback);
    }

    // Chromium's network error numbers for the certificate errors the stand-in reports.
    public enum CefErrorCode
    {
        None = 0,
        CertCommonNameInvalid = -200,
        CertAuthorityInvalid = -202
    }
}
