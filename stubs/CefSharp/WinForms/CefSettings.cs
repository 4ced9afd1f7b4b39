// Stand-in for CefSharp (embedded Chromium): the settings handed to Cef.Initialize.

namespace CefSharp.WinForms
{
    public class CefSettings
    {
        public string CachePath { get; set; }
        public int RemoteDebuggingPort { get; set; }
    }
}
