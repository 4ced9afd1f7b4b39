// Stands in for the Windows installer of AOA Presentation that the update feed names (a Windows installer
// cannot run here). Updater.ApplyUpdate starts it with "/q"; it notes that it ran, with its arguments, in
// AOAPresentationSetup.log in the temp folder. The back-end stand-in serves it as the feed's update file.
using System;
using System.IO;

namespace Installer
{
    static class Program
    {
        static void Main(string[] args)
        {
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "AOAPresentationSetup.log"),
                DateTime.Now + " installer started: " + string.Join(" ", args) + Environment.NewLine);
        }
    }
}
