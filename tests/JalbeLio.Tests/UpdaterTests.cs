/*
 * Tests the Solravik.AutoUpdater library with temporary files and a small HTTP server in the test
 * process. WriteFeed writes a version feed to a temporary file whose file URI goes to
 * Updater.CheckForUpdate. The download tests call CheckForUpdate before DownloadUpdate, which then
 * writes the file the feed names. FileServer serves a seeded random payload on a free localhost
 * port, with a known length or chunked, and can hold back everything after the first 1000 bytes
 * until the test signals. The remaining tests check Downloader's progress events and the assembly
 * and string helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Solravik.AutoUpdater;
using Xunit;

namespace JalbeLio.Tests
{
    /// <summary>
    /// The updater library: version rules, the download into the temp folder, the
    /// downloader's progress, and the helpers. The download tests need an X display and MONO_IOMAP=all.
    /// </summary>
    public class UpdaterTests
    {
        // The feed says: current 5.0, minimum 4.0, minimum update 3.0.
        [Theory]
        [InlineData(true, "5.0.0.0", false, UpdateStatus.None)]
        [InlineData(true, "5.1.0.0", true, UpdateStatus.None)]
        [InlineData(true, "4.5.0.0", false, UpdateStatus.Available)]
        [InlineData(true, "3.5.0.0", false, UpdateStatus.Required)]
        [InlineData(true, "2.0.0.0", false, UpdateStatus.VersionNotSupported)]
        [InlineData(true, "4.5.0.0", true, UpdateStatus.Required)]
        [InlineData(false, "2.0.0.0", true, UpdateStatus.Offline)]
        public void CheckForUpdateAppliesTheFeedsVersionRules(bool feedReadable, string version, bool forceUpdate, UpdateStatus expected)
        {
            string feed = WriteFeed("http://localhost/setup.msi");
            if (!feedReadable)
                File.Delete(feed);
            try
            {
                // Row by row against the feed: 5.0 equals the current version and 5.1 is newer, so
                // none; 4.5 is at least the minimum 4.0, so available; 3.5 is below 4.0 but at
                // least 3.0, so required; 2.0 is below 3.0, so not supported; forcing 4.5 makes it
                // required; a deleted feed gives offline.
                Assert.Equal(expected, new Updater().CheckForUpdate(new Uri(feed).AbsoluteUri, new Version(version), forceUpdate));
            }
            finally
            {
                // The feed file may already be gone; File.Delete does not throw for a missing
                // file.
                File.Delete(feed);
            }
        }

        // The file name is the last part of the feed's updateruri; the file is written only inside the temp
        // folder. "..\" leaves it (MONO_IOMAP=all maps '\' to '/', as the program's start command sets).
        [Theory]
        [InlineData("setup-{0}.msi", true, "Success")]
        [InlineData(@"..\escaped-{0}.msi", true, "Failed")]
        [InlineData(@"..\escaped-{0}.msi", false, "Cancelled")]
        public void DownloadUpdateWritesTheFileOnlyInsideTheTempFolder(string nameFormat, bool forceUpdate, string expected)
        {
            // A GUID in the name keeps each run's file apart from any file left by another run.
            string name = string.Format(nameFormat, Guid.NewGuid().ToString("N"));
            // 50000 bytes, sent by the server as 50 writes of 1000.
            byte[] payload = Payload(50000);
            using (var server = new FileServer(payload, false))
            {
                string feed = WriteFeed(server.Url + "dl/" + name);
                // GetFullPath resolves any "..\" part, so the target is where an escaped file
                // would land.
                string target = Path.GetFullPath(Path.GetTempPath() + name);
                try
                {
                    var updater = new Updater();
                    // Version 4.5 against the feed's 5.0 rules; the forced flag decides between
                    // the "Failed" and "Cancelled" rows for the escaping name.
                    updater.CheckForUpdate(new Uri(feed).AbsoluteUri, new Version("4.5.0.0"), forceUpdate);

                    Assert.Equal(expected, updater.DownloadUpdate(Path.GetTempPath()));
                    if (expected == "Success")
                        Assert.Equal(payload, File.ReadAllBytes(target));
                    else
                        Assert.False(File.Exists(target));
                }
                finally
                {
                    File.Delete(feed);
                    // Only a successful download leaves a file for the test to delete.
                    if (expected == "Success")
                        File.Delete(target);
                }
            }
        }

        // The user cancels while the download runs; when it ends, the closed window keeps nothing.
        [Fact]
        public void CancellingTheDownloadKeepsNothingWhenItEnds()
        {
            string name = "setup-" + Guid.NewGuid().ToString("N") + ".msi";
            // Holds the server after the first 1000 bytes, so the download is still running when
            // the timer fires.
            var rest = new ManualResetEvent(false);
            using (var server = new FileServer(Payload(50000), false, rest))
            {
                string feed = WriteFeed(server.Url + "dl/" + name);
                string target = Path.GetFullPath(Path.GetTempPath() + name);
                try
                {
                    var updater = new Updater();
                    updater.CheckForUpdate(new Uri(feed).AbsoluteUri, new Version("4.5.0.0"), false);
                    string result = null;
                    // A WinForms timer ticks on the UI thread inside the download window's message
                    // loop; after 300 ms it stops itself, so it fires once, and closes that
                    // window.
                    using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
                    {
                        timer.Tick += delegate
                        {
                            timer.Stop();
                            System.Windows.Forms.Application.OpenForms.OfType<DownloadingUpdateWindow>().Single().Close();
                        };
                        timer.Start();
                        // Closing the window brings up the cancel confirmation, which is the only
                        // message box shown during the download.
                        Assert.Equal(new[] { "Are you sure you want to cancel the update?" },
                            MessageBoxes.ShownBy(() => result = updater.DownloadUpdate(Path.GetTempPath())));
                    }
                    Assert.Equal("Cancelled", result);

                    // Releases the rest of the payload and waits a second for the download to end
                    // before checking that no file was kept.
                    rest.Set();
                    Thread.Sleep(1000);
                    Assert.False(File.Exists(target));
                }
                finally
                {
                    // Set again so the server thread is not left waiting after a failed assertion;
                    // setting a set event changes nothing.
                    rest.Set();
                    File.Delete(feed);
                    File.Delete(target);
                }
            }
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void DownloaderReportsProgressForKnownAndUnknownSizes(bool chunked, bool beginEnd)
        {
            // 5000 bytes, sent as five writes of 1000.
            byte[] payload = Payload(5000);
            using (var server = new FileServer(payload, chunked))
            {
                var downloader = new Downloader(server.Url + "setup.msi");
                var progress = new List<DownloadProgressEventArgs>();
                bool completed = false;
                downloader.Progressed += (sender, args) => progress.Add(args);
                downloader.Completed += (sender, args) => completed = true;

                // Covers both the blocking Download and the BeginDownload/EndDownload pair, with
                // no callback and the downloader as state.
                byte[] data = beginEnd
                    ? downloader.EndDownload(downloader.BeginDownload(null, downloader))
                    : downloader.Download();

                Assert.Equal(payload, data);
                Assert.True(completed);
                Assert.NotEmpty(progress);
                // The size is known only when the server sent a Content-Length, that is when the
                // response is not chunked.
                Assert.All(progress, args => Assert.Equal(!chunked, args.IsTotalSizeKnown));
                // An unknown size is reported as 1024.
                Assert.All(progress, args => Assert.Equal(chunked ? 1024 : payload.Length, args.TotalSize));
                // The last progress report counts every byte of the payload.
                Assert.Equal(payload.Length, progress[progress.Count - 1].BytesDownloaded);
            }
        }

        [Fact]
        public void AssemblyAndStringUtilities()
        {
            Assembly assembly = typeof(Updater).Assembly;
            // The assembly's folder in Windows form: no "file:///", backslashes, one trailing backslash.
            string folder = Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
            // The expected form strips leading slashes, turns '/' into '\' and adds one trailing
            // '\': a folder /opt/app/bin becomes opt\app\bin\.
            Assert.Equal(folder.TrimStart('/').Replace('/', '\\') + "\\", AssemblyUtility.GetFilePath(assembly));
            Assert.Equal(AssemblyUtility.GetFilePath(assembly), AssemblyUtility.GetFilePath());
            // A null assembly gives an empty path, while name and version give null.
            Assert.Equal(string.Empty, AssemblyUtility.GetFilePath((Assembly)null));
            Assert.Equal("Solravik.AutoUpdater", AssemblyUtility.GetAssemblyName().Name);
            Assert.Null(AssemblyUtility.GetAssemblyName(null));
            // The library's own assembly version.
            Assert.Equal(new Version(1, 0, 0, 0), AssemblyUtility.GetAssemblyVersion());
            Assert.Null(AssemblyUtility.GetAssemblyVersion((Assembly)null));

            Assert.False(StringUtility.HasAValue(null));
            Assert.False(StringUtility.HasAValue(""));
            // HasAValue accepts whitespace; HasATrimmedValue needs a character left after
            // trimming.
            Assert.True(StringUtility.HasAValue(" "));
            Assert.False(StringUtility.HasATrimmedValue(null));
            Assert.False(StringUtility.HasATrimmedValue(" \t"));
            Assert.True(StringUtility.HasATrimmedValue(" a "));
            // Each word keeps its first letter upper case and lowers the rest; the double space is
            // kept as it is.
            Assert.Equal("Hello World  Again", StringUtility.ToSingleWordCase("hELLO wORLD  aGAIN"));
            // Only a space separator starts a new word.
            Assert.Equal("One\ttwo-three", StringUtility.ToSingleWordCase("ONE\tTWO-THREE"));
        }

        private static string WriteFeed(string updaterUri)
        {
            // GetTempFileName creates an empty file, which the feed text then overwrites.
            string feed = Path.GetTempFileName();
            File.WriteAllText(feed,
                "<configuration><updateruri>" + updaterUri + "</updateruri>" +
                "<installeruri>http://localhost/installer.exe</installeruri>" +
                "<currentversion>5.0.0.0</currentversion><minimumversion>4.0.0.0</minimumversion>" +
                "<minimumupdateversion>3.0.0.0</minimumupdateversion></configuration>");
            return feed;
        }

        private static byte[] Payload(int length)
        {
            var payload = new byte[length];
            // Seeded with the length, so the same length gives the same bytes on every run.
            new Random(length).NextBytes(payload);
            return payload;
        }

        /// <summary>
        /// Serves one payload at every address on a free localhost port, with a Content-Length or chunked;
        /// with rest, everything after the first 1000 bytes waits for it.
        /// </summary>
        private sealed class FileServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public readonly string Url;

            public FileServer(byte[] payload, bool chunked, WaitHandle rest = null)
            {
                // Port 0 lets the system pick a free port; the probe is stopped again so the
                // HttpListener can take it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                // The address ends in "/", which an HttpListener prefix needs.
                Url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // A background thread, so it does not keep the process alive after the tests.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // Blocks until a request arrives; the request path is not read, so
                            // every address gets the same payload.
                            HttpListenerResponse response = _listener.GetContext().Response;
                            if (chunked)
                                response.SendChunked = true;
                            else
                                response.ContentLength64 = payload.Length;
                            // Writes in 1000-byte pieces with a shorter last piece: 2500 bytes go
                            // out as 1000, 1000 and 500.
                            for (int i = 0; i < payload.Length; i += 1000)
                            {
                                response.OutputStream.Write(payload, i, Math.Min(1000, payload.Length - i));
                                if (i == 0)
                                    rest?.WaitOne(); // the first part, then the rest once the test says so
                            }
                            // Closing ends this response, and the loop waits for the next request.
                            response.Close();
                        }
                    }
                    catch (Exception)
                    {
                        // The listener was stopped.
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                // Closing the listener makes the waiting GetContext call throw, which ends the
                // server thread through its catch.
                _listener.Close();
            }
        }
    }
}
