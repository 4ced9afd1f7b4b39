/*
 * Keeps the dual-monitor settings (enabled flag, mirror source and target, screen cover file and
 * its folders) in one UserSettings object stored through Properties.Settings. It starts and stops
 * mirroring through a MonitorInterface, and shows or hides a cover form on the target monitor,
 * kept in Presentation.frm_screenCover. The setters for Enable, MirrorTarget and FlashScreenCover
 * call ShowScreenCover, which decides from the current state whether the cover is shown or hidden.
 * Settings are read lazily by AssertSettingsRead and reread by Load. Setters change only the
 * in-memory object, so Save must be called to store their changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using AOAMonitorInterface;
using System.Windows.Forms;
using log4net;
using Solravik.AutoUpdater.Util;

namespace JalbeLio.Business
{
    public class DualMonitor : IDisposable
    {
        #region Fields
        private static readonly ILog s_log = LogManager.GetLogger(typeof (DualMonitor));
        /// <summary>
        /// Field initializers run before the constructor body, so the interface already exists when
        /// Load calls GetMonitors from the constructor.
        /// </summary>
        private MonitorInterface _monitorInterface = new MonitorInterface(s_log, Path.Combine(Helper.c_configRoot, c_mirrorSubFolder));

        /// <summary>
        /// The default true holds only until construction finishes, because Load overwrites this
        /// from the OS version.
        /// </summary>
        public bool UseDX11Mirror { get; set; } = true;
        #endregion

        #region Constructors
        public DualMonitor()
        {
            AssertSettingsRead();

            Load();
        }

        /// <summary>
        /// Runs on the finalizer thread, so the hide in Dispose goes through the form's Invoke
        /// path. Dispose may run again here after an explicit call; HideScreenCover tolerates a
        /// repeat because it hides rather than disposes and swallows exceptions.
        /// </summary>
        ~DualMonitor()
        {
            Dispose();
        }

        /// <summary>
        /// Only the cover is hidden; mirroring is not stopped and settings are not saved.
        /// </summary>
        public void Dispose()
        {
            // kill the background black screen
            HideScreenCover();
        }
        #endregion

        /// <summary>
        /// Raised by SetMirrorMode after each stop or start, carrying what the interface reports
        /// afterwards, not the requested state.
        /// </summary>
        public event EventHandler<MirroringEventArgs> DisplaySettingChanged;
        /// <summary>
        /// Raised only when the Enable setter actually changes the stored value.
        /// </summary>
        public event EventHandler EnableChanged;

        #region Constants
        // Path constants
        public const string c_screenCoverSubFolder = "ScreenCovers";
        public const string c_mirrorSubFolder = "MirrorTemp";

        // FileExt constants
        public const string c_screenCoverMovieExt = ".swf";
        #endregion

        #region Fields

        /// <summary>
        /// Null until AssertSettingsRead fills it; Load sets it back to null to force a fresh read
        /// from the store.
        /// </summary>
        private UserSettings _saveSettings;
        #endregion

        #region Screen Cover
        /// <summary>
        /// The getter goes through AssertSettingsRead, so reading Enable can trigger the first load
        /// (and save) of settings.
        /// </summary>
        public bool Enable
        {
            get { AssertSettingsRead(); return _saveSettings.DualMonitorEnabled; }
            set
            {
                AssertSettingsRead();

                var oldValue = _saveSettings.DualMonitorEnabled;
                _saveSettings.DualMonitorEnabled = value;
                // The new value is stored before this call because ShowScreenCover reads Enable to
                // decide between showing and hiding. It runs even when the value is unchanged, so
                // assigning the same value re-shows and resets the cover.
                ShowScreenCover();

                // Example: true assigned over true refreshes the cover but raises no event.
                if (_saveSettings.DualMonitorEnabled != oldValue)
                {
                    if (EnableChanged != null)
                    {
                        EnableChanged(this, new EventArgs());
                    }
                }
            }
        }

        private MonitorInfo _mirrorTarget = null;
        /// <summary>
        /// Changing the target moves the cover, because ShowScreenCover builds it from
        /// MirrorTarget.Bounds.
        /// </summary>
        public MonitorInfo MirrorTarget
        {
            get { return _mirrorTarget; }
            set
            {
                var oldValue = _mirrorTarget;
                // Assigned before the comparison so that ShowScreenCover already sees the new
                // target.
                _mirrorTarget = value;

                uint? oldHashKey = oldValue?.TargetId;
                uint? newHashKey = _mirrorTarget?.TargetId;
                // Nullable comparison: null to null counts as unchanged; null to a monitor, or one
                // TargetId to another, refreshes the cover.
                if (oldHashKey != newHashKey)
                    ShowScreenCover();

                AssertSettingsRead();
                // A null uint? turns into an empty string here, which Load treats as "no saved
                // target".
                _saveSettings.MirrorTargetHashKey = newHashKey.ToString();
            }
        }

        private MonitorInfo _mirrorSource = null;
        /// <summary>
        /// Unlike MirrorTarget, setting the source does not refresh the cover; it only records the
        /// key, with null stored as an empty string.
        /// </summary>
        public MonitorInfo MirrorSource
        {
            get { return _mirrorSource; }
            set
            {
                _mirrorSource = value;

                var newHashKey = _mirrorSource?.TargetId;

                AssertSettingsRead();
                _saveSettings.MirrorSourceHashKey = newHashKey.ToString();
            }
        }

        public bool IsMirrored()
        {
            return _monitorInterface.Mirrored;
        }

        /// <summary>
        /// Every monitor is returned, including whichever one is the current target.
        /// </summary>
        public List<MonitorInfo> GetAvailableMirrorSources()
        {
            return _monitorInterface.GetMonitors();
        }

        public List<MonitorInfo> GetAvailableMirrorTargets(MonitorInfo mirrorSource)
        {
            // The source is excluded by TargetId. A null mirrorSource throws
            // NullReferenceException as soon as the list has an entry.
            return _monitorInterface.GetMonitors().FindAll(x => x.TargetId != mirrorSource.TargetId);
        }

        /// <summary>
        /// false stops mirroring and always succeeds. null or true try to start mirroring from the
        /// source adapter and return false, raising no event, when the source or target is missing
        /// or both are the same monitor.
        /// </summary>
        public bool SetMirrorMode(bool? mirrored = null)
        {
            if (mirrored.HasValue && !mirrored.Value)
            {
                // tell monitor interface to set mirroring off
                if (s_log.IsDebugEnabled)
                    s_log.Debug("Setting Mirror Mode off.");
                _monitorInterface.Stop();
                // After stopping, IsMirrored is false, so ShowScreenCover can put the cover back
                // on the target if it is enabled.
                ShowScreenCover();
                DisplaySettingChanged?.Invoke(this, new MirroringEventArgs(IsMirrored()));
                return true;
            }

            if (MirrorTarget == null)
                return false;

            if (MirrorSource == null)
                return false;

            if (MirrorTarget.TargetId == MirrorSource.TargetId)
            {
                return false;
            }


            {
                var LogMessage = "Setting Mirror Mode ";
                // UseDX11Mirror is set by Load from the OS version; below that version the
                // alternative Start_Janky path is used with the same source adapter.
                if(UseDX11Mirror)
                {
                    LogMessage += "on.";
                    if (s_log.IsDebugEnabled)
                        s_log.Debug(LogMessage);
                    _monitorInterface.Start(MirrorSource.AdapterId);
                }
                else
                {
                    LogMessage = "Setting Janky Mirror Mode on.";
                    if (s_log.IsDebugEnabled)
                        s_log.Debug(LogMessage);
                    _monitorInterface.Start_Janky(MirrorSource.AdapterId);

                }
            }

            DisplaySettingChanged?.Invoke(this, new MirroringEventArgs(IsMirrored()));
            return true;
        }
        #endregion

        #region Images for Moving Screen Cover(s)
        /// <summary>
        /// Returns the registered folders that exist and hold at least one image of the listed
        /// types, in their on-disk capitalization. The default config folder is created if missing,
        /// but it is not added to the result unless it is also registered.
        /// </summary>
        public List<String> GetScreenCovers()
        {
            // garuntee that there is a default dir for importing
            var configDir = Path.Combine(Helper.c_configRoot, c_screenCoverSubFolder);
            if (!Directory.Exists(configDir))
                Directory.CreateDirectory(configDir);

            var covers = new List<String>();
            foreach (var dir in _saveSettings.ScreenCoverFolders)
            {
                if (Directory.Exists(dir))
                {
                    var exts = ".jpg|.jpeg|.png|.tiff|.gif".Split(new char[] { '|' });
                    foreach (var ext in exts)
                    {
                        // only add directories that contain valid screen covers.
                        if (Directory.GetFiles(dir, "*" + ext).Length > 0)
                        {
                            covers.Add(GetProperDirectoryCapitalization(new DirectoryInfo(dir)));
                            break;
                        }
                    }
                }
            }

            return covers;
        }

        /// <summary>
        /// Key form for ScreenCoverFolders entries: upper case (where paths ignore case: Windows) with back-slashes, e.g.
        /// "c:/Covers/a" becomes "C:\COVERS\A". Entries must be stored this way for Contains to
        /// match. Throws on null.
        /// </summary>
        public static string FormatPathForHash(string unformattedPath)
        {
            return (Path.DirectorySeparatorChar == '\\' ? unformattedPath.ToUpperInvariant() : unformattedPath).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Recurses up to the root, then rebuilds the path downward using each child's name as the
        /// parent lists it. Example: "C:\COVERS\A" becomes "C:\" + "Covers" + "a" if that is the
        /// real case. A missing directory makes GetDirectories empty and [0] throw, so callers
        /// check that it exists first.
        /// </summary>
        private static string GetProperDirectoryCapitalization(DirectoryInfo dirInfo)
        {
            DirectoryInfo parentDirInfo = dirInfo.Parent;
            if (null == parentDirInfo)
                return dirInfo.Root.ToString();
            return Path.Combine(GetProperDirectoryCapitalization(parentDirInfo),
                                parentDirInfo.GetDirectories(dirInfo.Name)[0].Name);
        }

        /// <summary>
        /// Shows a single-file picker and returns the chosen path with back-slashes, or an empty
        /// string on cancel or a missing file. The folder is not registered here.
        /// </summary>
        public string ImportScreenCover(IWin32Window dlgParent=null)
        {
            using OpenFileDialog openFileDialog = new OpenFileDialog();

            String buildExtAllow()
            {
                String[] exts_ok = ".jpg|.jpeg|.png|.tiff|.gif".Split(new char[] { '|' });
                // Example: the split gives ".jpg",".jpeg",...; the join with ";*" plus the leading
                // "*" gives "*.jpg;*.jpeg;*.png;*.tiff;*.gif".
                return "*" + String.Join(";*", exts_ok);
            }

            var filter = buildExtAllow();
            openFileDialog.AddExtension = true;
            openFileDialog.Filter = "Image Folder (" + filter + ")|" + filter;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Import Screen Cover";
            openFileDialog.ValidateNames = true;

            string flashDir;
            // Opens in the folder of the current cover, resolved by the FlashScreenCover getter,
            // when one is set.
            if (!string.IsNullOrEmpty(flashDir = FlashScreenCover)) // local property to resolve into dir
            {
                DirectoryInfo tmpDirInfo;
                if (null != (tmpDirInfo = Directory.GetParent(flashDir)))
                {
                    openFileDialog.InitialDirectory = tmpDirInfo.FullName;
                }
            }

            var result = openFileDialog.ShowDialog(dlgParent);

            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                if (File.Exists(openFileDialog.FileName))
                    return openFileDialog.FileName.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }
            return String.Empty;
        }

        /// <summary>
        /// Adds the folder holding screenCoverFile, in FormatPathForHash form, unless it is already
        /// listed or is the default ScreenCovers folder under FileRoot. Example: "D:/Pics/x.png"
        /// gives parent "D:\Pics" and entry "D:\PICS". A null argument throws at Replace.
        /// </summary>
        public void RegisterScreenCoverImportFolder(string screenCoverFile)
        {
            string basePresentationDir = FormatPathForHash(Path.Combine(Helper.FileRoot(), c_screenCoverSubFolder));
            string correctedPath = screenCoverFile.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            if (!string.IsNullOrEmpty(correctedPath))
            {
                DirectoryInfo parentDir;
                if (null != (parentDir = Directory.GetParent(correctedPath)))
                {
                    string correctedChildPath = FormatPathForHash(parentDir.FullName);
                    if (!string.IsNullOrEmpty(correctedChildPath) && !_saveSettings.ScreenCoverFolders.Contains(correctedChildPath)
                            && string.Compare(basePresentationDir, correctedChildPath, true) != 0)
                    {
                        // primarily here to assure we do not try to add the default presentation directory
                        _saveSettings.ScreenCoverFolders.Add(correctedChildPath);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts either a folder or a file: an existing directory is used itself, anything else
        /// is replaced by its parent. Returns true only when a matching entry was removed; the
        /// default folder is never removed.
        /// </summary>
        public bool DeRegisterScreenCoverImportFolder(string screenCoverfile)
        {
            string basePresentationDir = FormatPathForHash(Path.Combine(Helper.FileRoot(), c_screenCoverSubFolder));
            string correctedPath = screenCoverfile.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            if (!string.IsNullOrEmpty(correctedPath))
            {
                DirectoryInfo parentDir;
                if (Directory.Exists(correctedPath))
                    parentDir = new DirectoryInfo(correctedPath);
                else
                    parentDir = Directory.GetParent(correctedPath);
                if (null != parentDir)
                {
                    string correctedChildPath = FormatPathForHash(parentDir.FullName);
                    if (!string.IsNullOrEmpty(correctedChildPath) && _saveSettings.ScreenCoverFolders.Contains(correctedChildPath)
                            && string.Compare(basePresentationDir, correctedChildPath, true) != 0)
                    {
                        // primarily here to assure we do not try to remove the default presentation directory
                        return _saveSettings.ScreenCoverFolders.Remove(correctedChildPath);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Drops registered folders that are missing or cannot be listed, then clears
        /// FlashScreenCover when its folder is no longer registered. Entries are removed by exact
        /// string, so they must already be in hash form.
        /// </summary>
        private void VerifyScreenCoverData()
        {
            // copy list so modifications don't throw enum exceptions
            string[] dirs = new string[_saveSettings.ScreenCoverFolders.Count];
            _saveSettings.ScreenCoverFolders.CopyTo(dirs);

            // remove invalid dirs
            foreach (var dir in dirs)
            {
                // do two tests because remote machines
                // will return false on tests to network shares
                if (Directory.Exists(dir))
                {
                    try
                    {
                        // Only called to test access; any exception counts as unreadable and drops
                        // the folder.
                        Directory.GetFiles(dir);
                    }
                    catch
                    {
                        _saveSettings.ScreenCoverFolders.Remove(dir);
                    }
                }
                else
                {
                    _saveSettings.ScreenCoverFolders.Remove(dir);
                }
            }

            // The short-circuit keeps GetDirectoryName from running on an empty cover path.
            if (string.IsNullOrEmpty(_saveSettings.FlashScreenCover) ||
                !_saveSettings.ScreenCoverFolders.Contains(FormatPathForHash(Path.GetDirectoryName(_saveSettings.FlashScreenCover))))
            {
                // FlashScreenCover's folder must be contained in the save ScreenCover list
                _saveSettings.FlashScreenCover = ""; // keep get property from throwing an exception
            }
        }
        #endregion

        #region Show Black Screen
        /// <summary>
        /// Checked in order: a missing source or target or a disabled feature hides the cover;
        /// active mirroring hides it; otherwise the shared form is created or retargeted and shown
        /// on the target bounds. Any exception is logged and the form reference is dropped, so the
        /// next call builds a new one.
        /// </summary>
        public void ShowScreenCover()
        {
            try
            {
                s_log.Info(string.Format("DualMonitor.ShowScreenCover() Monitor bounds: [{0}]", MirrorTarget?.Bounds));
                if ((MirrorTarget == null) || (MirrorSource == null) || (Enable == false))
                {
                    HideScreenCover();
                    return;
                }
                if (IsMirrored())
                {
                    HideScreenCover();
                    return;
                }
                if (Presentation.frm_screenCover == null)
                {
                    // The form is static on Presentation and shared; it is built once with the
                    // target bounds and then reused.
                    Presentation.frm_screenCover = new ScreenCover(MirrorTarget.Bounds, FlashScreenCover, _monitorInterface);
                }
                else
                {
                    // Only the cover file is updated on reuse; new target bounds reach the form
                    // through Show below.
                    if (Presentation.frm_screenCover.FlashFile != FlashScreenCover)
                    {
                        Presentation.frm_screenCover.FlashFile = FlashScreenCover;
                    }
                }

                // When called off the form's thread, the same Reset-then-Show sequence is
                // marshalled through the form's delegates.
                if (Presentation.frm_screenCover.InvokeRequired)
                {
                    Presentation.frm_screenCover.Invoke(Presentation.frm_screenCover.resetDelegate);
                    Presentation.frm_screenCover.Invoke(Presentation.frm_screenCover.showDelegate);
                }
                else
                {
                    Presentation.frm_screenCover.Reset();
                    Presentation.frm_screenCover.Show(MirrorTarget.Bounds);
                }
            }
            catch (Exception e)
            {
                s_log.Error("Exception when attempting to start the mirrored monitor screen cover.", e);
                Presentation.frm_screenCover = null;
            }
        }

        /// <summary>
        /// Hides rather than disposes, so ShowScreenCover can reuse the form. Does nothing when no
        /// form exists.
        /// </summary>
        public void HideScreenCover()
        {
            try
            {
                if (Presentation.frm_screenCover != null)
                {
                    if (Presentation.frm_screenCover.InvokeRequired)
                    {
                        Presentation.frm_screenCover.Invoke(Presentation.frm_screenCover.hideDelegate);
                    }
                    else
                    {
                        Presentation.frm_screenCover.Hide();
                    }
                }
            }
            catch (Exception)
            {
                // supposed to be a silent failure
            }
        }

        /// <summary>
        /// Does nothing until a cover form has been created; the zoom choice is not stored in the
        /// settings here.
        /// </summary>
        public void UpdateScreenCoverZoomSetting(bool useZoom)
        {
            if (null != Presentation.frm_screenCover)
            {
                Presentation.frm_screenCover.UpdateZoomSetting(useZoom);
            }
        }
        #endregion

        #region Save and LoadPlus
        /// <summary>
        /// Tries sources in order: the cached object, the stored settings, a migration from the old
        /// machine-wide file, then new defaults. Only the last two are verified and saved at once.
        /// Every branch leaves an object in place, so the result is true.
        /// </summary>
        public bool AssertSettingsRead()
        {
            if (null == _saveSettings)
            {
                if (null == (_saveSettings =
                    Properties.Settings.Default.DualMonitorSettings))
                {
                    // if this is newly created, don't have version conflicts
                    if (null == (_saveSettings = MergeOldSaveData()))
                    {
                        _saveSettings = new UserSettings();
                    }

                    // verify the object is in a valid state and save it so
                    // the new Monitor Interface dll can be used without a version conflict
                    VerifyScreenCoverData();
                    Properties.Settings.Default.DualMonitorSettings = _saveSettings;
                    Properties.Settings.Default.Save();
                }
            }
            return (null != _saveSettings);
        }

        /// <summary>
        /// Returns null when no MachineWideSettings file loads; otherwise copies its listed fields
        /// into a new UserSettings.
        /// </summary>
        public UserSettings MergeOldSaveData()
        {
            MachineWideSettings machineConfig;
            UserSettings userConfig = new UserSettings();

            if (null == (machineConfig =
                    ProtoSerializeFile<MachineWideSettings>.Load("MachineWideSettings")))
                return null;

            userConfig.DualMonitorEnabled = machineConfig.DualMonitorEnabled;
            userConfig.FlashScreenCover = machineConfig.FlashScreenCover;
            userConfig.MirrorSourceHashKey = machineConfig.MirrorSourceHashKey;
            userConfig.MirrorTargetHashKey = machineConfig.MirrorTargetHashKey;
            userConfig.PresentationFullscreenEnabled = machineConfig.PresentationFullscreenEnabled;
            userConfig.ScreenCoverFolders = machineConfig.ScreenCoverFolders;
            userConfig.ToggleButtonMonitorHeight = machineConfig.ToggleButtonMonitorHeight;
            userConfig.ToggleButtonMonitorWidth = machineConfig.ToggleButtonMonitorWidth;
            userConfig.ToggleButtonX = machineConfig.ToggleButtonX;
            userConfig.ToggleButtonY = machineConfig.ToggleButtonY;

            return userConfig;
        }

        /// <summary>
        /// The monitor list is read once and used for both source and target lookups below.
        /// </summary>
        public bool Load()
        {
            // Monitors are read before the settings are dropped. Clearing _saveSettings and
            // reloading the stored settings makes AssertSettingsRead read the saved state again.
            var oldValue = _saveSettings;
            var monitors = _monitorInterface.GetMonitors();
            _saveSettings = null;
            Properties.Settings.Default.Reload();

            AssertSettingsRead();

            var mirrorTargetKey = _saveSettings.MirrorTargetHashKey;
            var mirrorSourceKey = _saveSettings.MirrorSourceHashKey;

            // do all setting restorations silently since the user's re-save here
            // will overwrite the save file.
            if (null != oldValue)
            {
                // The getter now reads the reloaded value. Assigning the old value and then the
                // stored one runs the setter twice, raising EnableChanged each time, and ends on
                // the stored value.
                if (oldValue.DualMonitorEnabled != Enable)
                {
                    var temp = _saveSettings.DualMonitorEnabled;
                    Enable = oldValue.DualMonitorEnabled;
                    Enable = temp;
                }

                // The same double assignment for the cover file also registers the old file's
                // folder into the reloaded folder list before the stored value is put back.
                if (oldValue.FlashScreenCover != FlashScreenCover)
                {
                    var temp = _saveSettings.FlashScreenCover;
                    FlashScreenCover = oldValue.FlashScreenCover;
                    FlashScreenCover = temp;
                }
            }

            // uint.Parse throws FormatException on a non-numeric key. If no monitor matches,
            // MirrorSource becomes null and its stored key becomes empty in memory.
            if (!string.IsNullOrEmpty(mirrorSourceKey))
                MirrorSource = monitors.Find(x => x.TargetId == uint.Parse(mirrorSourceKey));
            // The target is restored only when the source was found; its setter may show the
            // cover.
            if (MirrorSource != null)
            {
                if (!string.IsNullOrEmpty(mirrorTargetKey))
                {
                    MirrorTarget = monitors.Find(x => x.TargetId == uint.Parse(mirrorTargetKey));
                }
            }

            // Covers the case where no setter above created the cover form.
            if (Enable && Presentation.frm_screenCover == null)
            {
                ShowScreenCover();
            }

            Version dx11MirrorVersion = new Version("6.2");
            // Set after the cover work above; it only affects later SetMirrorMode calls.
            UseDX11Mirror = ( Environment.OSVersion.Version >= dx11MirrorVersion );

            s_log.InfoFormat("Detected version {0}; DX11 mirroring: {1}", Environment.OSVersion.Version, UseDX11Mirror);
            
            return true;
        }

        /// <summary>
        /// Stores the current object, or an empty one if none was read, so this is how setter
        /// changes persist.
        /// </summary>
        public bool Save()
        {
            if (_saveSettings == null) _saveSettings = new UserSettings();
            Properties.Settings.Default.DualMonitorSettings = _saveSettings;
            Properties.Settings.Default.Save();
            return true;
        }
        #endregion

        #region Accessors
        /// <summary>
        /// An empty setting gives an empty result. A file whose folder is registered is returned as
        /// stored. Otherwise only the file name is kept and placed in ScreenCovers under FileRoot.
        /// Example: "E:\Old\a.png" with E:\OLD unregistered gives FileRoot\ScreenCovers\a.png.
        /// </summary>
        public string FlashScreenCover
        {
            get
            {
                string resolvedFlashScreenCoverFile = string.Empty;

                AssertSettingsRead();

                if (string.IsNullOrEmpty(_saveSettings.FlashScreenCover))
                {
                    resolvedFlashScreenCoverFile = string.Empty;
                }
                else
                {
                    DirectoryInfo parentDir;
                    string correctedChildPath = null;
                    if (null != (parentDir = Directory.GetParent(_saveSettings.FlashScreenCover)))
                    {
                        correctedChildPath = FormatPathForHash(parentDir.FullName);
                    }
                    if (!string.IsNullOrEmpty(correctedChildPath) && _saveSettings.ScreenCoverFolders.Contains(correctedChildPath))
                    {
                        resolvedFlashScreenCoverFile = _saveSettings.FlashScreenCover;
                    }
                    else
                    {
                        resolvedFlashScreenCoverFile = (new FileInfo(_saveSettings.FlashScreenCover)).Name;
                        resolvedFlashScreenCoverFile = Path.Combine(Path.Combine(Helper.FileRoot(), c_screenCoverSubFolder), resolvedFlashScreenCoverFile);
                    }
                }

                return resolvedFlashScreenCoverFile.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }
            // A null value throws at Replace.
            set
            {
                AssertSettingsRead();
                
                string oldValue = _saveSettings.FlashScreenCover;

                _saveSettings.FlashScreenCover = value.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

                // Registering the folder makes the getter return the full path instead of falling
                // back to the default folder.
                RegisterScreenCoverImportFolder(_saveSettings.FlashScreenCover);

                // The comparison ignores case, so a change of case alone does not reload the
                // cover.
                if (string.Compare(oldValue, _saveSettings.FlashScreenCover, true) != 0)
                {
                    // reload the screen covers
                    ShowScreenCover();
                }
            }
        }
        #endregion

        #region Child Classes
        /// <summary>
        /// Carries the mirrored state read when the event was raised.
        /// </summary>
        public class MirroringEventArgs : EventArgs
        {
            private bool _isMirrored;

            public MirroringEventArgs(bool isMirrored)
            {
                _isMirrored = isMirrored;
            }

            public bool IsMirrored
            {
                get { return _isMirrored; }
            }
        }
        #endregion
    }
}
