using System;
using System.IO;
using Xunit;

namespace JalbeLio.Tests
{
    /// <summary>
    /// Starts the back-end stand-in (stubs/Backend) on a copy of its data, on the port in
    /// AOA_BACKEND_PORT (5080 when unset), and points the program's URL settings at it.
    /// </summary>
    public sealed class BackendFixture : IDisposable
    {
        public static readonly string Prefix = "http://localhost:" + (Environment.GetEnvironmentVariable("AOA_BACKEND_PORT") ?? "5080") + "/";
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "aoa-backend-" + Guid.NewGuid().ToString("N"));
        public readonly Backend.BackendServer Server;

        public BackendFixture()
        {
            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(DataDir, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            PointSettingsHere();
            // The settings are read again after a Reload (DualMonitor.Load): point them here again.
            JalbeLio.Properties.Settings.Default.SettingsLoaded += (sender, e) => PointSettingsHere();
            Server = new Backend.BackendServer(Prefix, DataDir);
            Server.Start();
        }

        private static void PointSettingsHere()
        {
            var settings = JalbeLio.Properties.Settings.Default;
            settings["APIURL"] = Prefix + "api";
            settings["AoaPresentation_V5Url"] = Prefix + "presentation";
            settings["AoaPresentation_AssetsURL"] = Prefix + "assets/";
            settings["VersionXmlUrl"] = Prefix + "updates/version.xml";
            settings["AoaDashboard_aoabroadcast_AOADashBoardInfoService"] = Prefix + "dashboard/AOADashBoardInfoService.asmx";
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(DataDir, true);
        }
    }

    [CollectionDefinition("backend")]
    public class BackendCollection : ICollectionFixture<BackendFixture> { }
}
