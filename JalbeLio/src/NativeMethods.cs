using System;
using System.Runtime.InteropServices;

namespace JalbeLio
{
    /// <summary>
    /// The Windows calls the program uses. A second instance broadcasts WM_SHOWME and the
    /// running one picks it up in PresentationMain.WndProc. Under Mono these come from the
    /// user32 stand-in (stubs/user32, libuser32.so beside the exe).
    /// </summary>
    internal static class NativeMethods
    {
        public const int HWND_BROADCAST = 0xffff;

        // Registered by name, so every instance of the program gets the same id.
        public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
    }
}
