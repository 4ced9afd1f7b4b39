using System;
using System.IO;

namespace Solravik.AutoUpdater.Example
{
    /// <summary>
    /// Checks a version feed the way a program would, and downloads the update when asked.
    /// Usage: UpdaterExample.exe feedUrl version [--download]
    /// e.g.   UpdaterExample.exe http://localhost:5080/updates/version.xml 4.0.0.0 --download
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: UpdaterExample.exe feedUrl version [--download]");
                return 1;
            }

            Updater updater = new Updater();
            UpdateStatus status = updater.CheckForUpdate(args[0], new Version(args[1]), false);
            Console.WriteLine("Update status: " + status);

            if (status == UpdateStatus.Offline)
                return 0;

            Console.WriteLine("Current version: " + updater.CurrentVersion);
            Console.WriteLine("Minimum version: " + updater.MinimumVersion);
            Console.WriteLine("Minimum update version: " + updater.MinimumUpdateVersion);
            Console.WriteLine("Update file: " + updater.UpdaterUri);

            if ((status == UpdateStatus.Available || status == UpdateStatus.Required) && Array.IndexOf(args, "--download") >= 0)
            {
                // The progress window writes the file into the temporary folder.
                string result = updater.DownloadUpdate(Path.GetTempPath());
                Console.WriteLine("Download: " + result + " (" + Path.Combine(Path.GetTempPath(), updater.UpdaterUri.Substring(updater.UpdaterUri.LastIndexOf('/') + 1)) + ")");
            }
            return 0;
        }
    }
}
