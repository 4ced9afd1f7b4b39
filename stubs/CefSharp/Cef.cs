// Stand-in for CefSharp (embedded Chromium), which is Windows-only and not available here.
// Only the members the program calls.
using CefSharp.WinForms;

namespace CefSharp
{
    public static class Cef
    {
        public static bool Initialize(CefSettings settings)
        {
            return true;
        }

        public static void Shutdown()
        {
        }
    }

    public static class CefSharpSettings
    {
        public static bool LegacyJavascriptBindingEnabled { get; set; }
    }
}
