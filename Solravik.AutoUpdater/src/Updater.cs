/*
 * Decides whether the running program needs an update by downloading an XML version feed, storing
 * five values from it in fields and comparing a caller's version against three version thresholds.
 * CheckForUpdate must succeed first, because DownloadUpdate and ApplyUpdate read the stored
 * updater URI and status and do nothing to load them. DownloadUpdate shows a window that fetches
 * the updater file, and ApplyUpdate starts the installer elevated and then ends the current
 * process.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;

namespace Solravik.AutoUpdater
{
    /// <summary>
    /// Offline means the feed could not be downloaded or parsed, not just that the network is down.
    /// </summary>
    public enum UpdateStatus
    {
        None,
        Available,
        Required,
        VersionNotSupported,
        Offline
    }

    /// <summary>
    ///  Maintains information about an update.
    /// </summary>
    public class Updater
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(Updater));

        private string _updaterUri;
        private string _installerUri;
        private UpdateStatus _updateStatus;

        private Version _currentVersion;
        private Version _minimumVersion;
        private Version _minimumUpdateVersion;

        /// <summary>
        /// Checks the published version information against the given version.
        /// </summary>
        /// <returns>The update status of the given version.</returns>
        public UpdateStatus CheckForUpdate(String VersionXmlUrl, Version assemblyVersion, bool forceUpdate)
        {
            if (this.GetConfiguration(VersionXmlUrl))
            {
                _updateStatus = UpdateStatus.None;

                // The checks run from the strictest threshold down. For example, with
                // minimumupdateversion 1.0, minimumversion 2.0 and currentversion 3.0, version 0.9
                // gives VersionNotSupported, 1.5 gives Required, 2.5 gives Available and 3.0 stays
                // None.
                if (assemblyVersion < _minimumUpdateVersion)
                {
                    _updateStatus = UpdateStatus.VersionNotSupported;
                }
                else if (assemblyVersion < _minimumVersion)
                {            
                    _updateStatus = UpdateStatus.Required;
                }
                else if (assemblyVersion < _currentVersion)
                {
                    _updateStatus = UpdateStatus.Available;
                }

                // forceUpdate turns any non-None result into Required, including
                // VersionNotSupported.
                if (UpdateStatus.None != _updateStatus && forceUpdate)
                {
                    _updateStatus = UpdateStatus.Required;
                }
            }
            else
            {
                _updateStatus = UpdateStatus.Offline;
            }

            return _updateStatus;
        }

        /// <summary>
        /// Returns false on any exception, such as a network error, malformed XML, a missing
        /// element (a null element throws on .Value) or an unparsable version. Fields assigned
        /// before the failing step keep their new values.
        /// </summary>
        private bool GetConfiguration(String VersionXmlUrl)
        {
            String xmlContent;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    xmlContent = wc.DownloadString(VersionXmlUrl);
                }

                //Parse the .XML file published at the supplied URL
                XDocument doc;
                // The reader refuses DTDs and has no resolver, so it loads no external resources
                // while parsing.
                using (XmlReader reader = XmlReader.Create(new StringReader(xmlContent), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    doc = XDocument.Load(reader);
                }
                //parse out the necessary values
                _updaterUri = doc.XPathSelectElement("/configuration/updateruri").Value;
                _installerUri = doc.XPathSelectElement("/configuration/installeruri").Value;
                // Version strings must look like "major.minor[.build[.revision]]"; anything else
                // throws and the method returns false.
                _currentVersion = new Version(doc.XPathSelectElement("/configuration/currentversion").Value);
                _minimumVersion = new Version(doc.XPathSelectElement("/configuration/minimumversion").Value);
                _minimumUpdateVersion = new Version(doc.XPathSelectElement("/configuration/minimumupdateversion").Value);
            }
            catch
            {
                // An unreadable or malformed feed reads as no feed.
                return false;
            }
            return true;
        }

        public string DownloadUpdate(String assemblyPath)
        {
            using (DownloadingUpdateWindow window = new DownloadingUpdateWindow())
            {
                // The file name is the text after the last '/'. With no slash, LastIndexOf gives
                // -1, so the whole URI is used.
                string sUpdateFileName = _updaterUri.Substring((_updaterUri.LastIndexOf('/')) + 1);

                window.DownloadUri = _updaterUri;
                window.DownloadFileName = sUpdateFileName;
                window.DownloadFilePath = assemblyPath;

                window.ShowDialog();

                // A failed optional update (Available) is reported as "Cancelled", while a failed
                // Required or forced update falls through to "Failed".
                if (!window.DownloadSucceeded && UpdateStatus.Available == _updateStatus)
                {
                    window.Close();
                    return "Cancelled";
                }
                if (window.DownloadSucceeded)
                {
                    window.Close();
                    return "Success";
                }
                else
                {
                    window.Close();
                    return "Failed";
                }
            }
        }
            

        public void ApplyUpdate(bool autorun)
        {
            // the msiexec setup.
            try
            {
                Process process = Process.GetCurrentProcess();

                // create a new process to start the installer upon exit of the main process
                Process updateProcess = new Process();

                // An .msi goes to msiexec with /qb for a basic UI. Any other updater runs from the
                // temp directory with /q.
                if (_updaterUri.EndsWith(".msi"))
                {
                    // Quotes are removed so the URI cannot end the quoted argument early.
                    string quotedUri = _updaterUri.Replace("\"", string.Empty);

                    updateProcess.StartInfo.FileName = @"msiexec.exe";
                    if (autorun == true)
                    {
                        updateProcess.StartInfo.Arguments = string.Format(@" /qb /i ""{0}"" AUTORUN=1", quotedUri);
                    }
                    else
                    {
                        updateProcess.StartInfo.Arguments = string.Format(@" /qb /i ""{0}""", quotedUri);
                    }
                }
                else
                {
                    string sUpdateFileName = _updaterUri.Substring((_updaterUri.LastIndexOf('/')) + 1);
                    //Launch AutoUpdater, Exit out of the application.
                    updateProcess.StartInfo.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), sUpdateFileName);
                    updateProcess.StartInfo.Arguments = (" /q");
                }

                updateProcess.StartInfo.UseShellExecute = true;
                // The runas verb asks for elevation, and it only takes effect because
                // UseShellExecute is true.
                updateProcess.StartInfo.Verb = "runas"; // run elevated
                s_log.InfoFormat("Starting process '{0}' with arguments '{1}'", updateProcess.StartInfo.FileName, updateProcess.StartInfo.Arguments);

                updateProcess.Start();    // start the installer

                // Kill is only reached if Start did not throw. If the launch fails, for example
                // when elevation is declined, the error is logged and the application keeps
                // running.
                process.Kill();			  // close the main process
            }
            catch (Exception ex)
            {
                s_log.Error("The update could not be started.", ex);
            }
        }

        /// <summary>
        /// These values stay null until GetConfiguration succeeds, and ProgramUpdateStatus stays
        /// None until CheckForUpdate runs.
        /// </summary>
        public Version CurrentVersion { get { return _currentVersion; } }
        public Version MinimumVersion { get { return _minimumVersion; } }
        public Version MinimumUpdateVersion { get { return _minimumUpdateVersion; } }
        public UpdateStatus ProgramUpdateStatus { get { return _updateStatus; } }

        public string UpdaterUri { get { return _updaterUri; } }
        public string InstallerUri { get { return _installerUri; } }
    }
}
