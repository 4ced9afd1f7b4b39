/*
 * Exercises DualMonitor, the screen cover, mirroring and the Display Settings window on the real
 * monitors, and checks what is on screen by sampling the pixel at the centre of a monitor. Every
 * DualMonitor comes from Make, which saves the given UserSettings before constructing it so that
 * the new instance reads them; each one made is kept so that Dispose can switch its mirroring off.
 * The constructor writes a red and a blue image into a fresh temp folder and sets a one-second
 * slideshow delay. Dispose empties the saved DualMonitor settings, puts the program's own
 * Presentation.dualMonitor back and deletes the folder. The tests index _monitors[0] as the main
 * monitor and _monitors[1] as the customer monitor, so at least two are needed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AOAMonitorInterface;
using CefSharp.WinForms;
using JalbeLio.Business;
using ProtoBuf;
using Solravik.AutoUpdater.Util;
using Xunit;

namespace JalbeLio.Tests
{
    // Screen cover, mirroring, Display Settings and DualMonitor's rules, on the two monitors of tests/run.
    public class DualMonitorTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder and never
        /// sees another test's images.
        /// </summary>
        private readonly string _covers = Path.Combine(Path.GetTempPath(), "aoa-covers-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Dispose turns mirroring off on each of these, so a test that fails midway does not leave
        /// mirroring on for the next one.
        /// </summary>
        private readonly List<DualMonitor> _made = new List<DualMonitor>();
        /// <summary>
        /// The monitor list is read once per test, and the same indexes are used throughout: 0 is
        /// the main monitor and 1 is the customer monitor.
        /// </summary>
        private readonly List<MonitorInfo> _monitors = new MonitorInterface(null, null).GetMonitors();
        /// <summary>
        /// This is captured before any test replaces Presentation.dualMonitor, so that Dispose can
        /// restore it.
        /// </summary>
        private readonly DualMonitor _programs = Presentation.dualMonitor;

        public DualMonitorTests()
        {
            Directory.CreateDirectory(_covers);
            // The two images have distinct solid colours, so the pixel checks can tell which image
            // the cover is showing.
            SaveImage("a.png", Color.Red);
            SaveImage("b.png", Color.Blue);
            // With a one-second delay, the slideshow moves from a.png to b.png well inside
            // WaitFor's five-second limit.
            Properties.Settings.Default.slideshow_delay = 1;
            Properties.Settings.Default.use_screen_cover_slideshow_zoom = true;
            // The values are saved and not only set, because Make and Cancel work from the saved
            // state.
            Properties.Settings.Default.Save();
        }

        public void Dispose()
        {
            // Mirroring is turned off first because turning it off shows the cover again, as one
            // test checks, so this must run while the cover still exists.
            _made.ForEach(x => x.SetMirrorMode(false));
            Presentation.frm_screenCover?.Dispose();
            Presentation.frm_screenCover = null;
            Presentation.dualMonitor = _programs;
            Properties.Settings.Default.slideshow_delay = 3;
            Properties.Settings.Default.use_screen_cover_slideshow_zoom = false;
            // An empty UserSettings is saved rather than null; with null, a new DualMonitor merges
            // the old machine-wide file, as the merge test shows.
            Properties.Settings.Default.DualMonitorSettings = new UserSettings();
            Properties.Settings.Default.Save();
            Directory.Delete(_covers, true);
        }

        [Fact]
        public void CoverShowsTheFolderImagesOneAfterAnotherOnTheCustomerMonitor()
        {
            // These settings enable the cover with a.png from a registered folder and mirror
            // monitor 0 onto monitor 1.
            Make(CoverSettings());

            Assert.True(Presentation.frm_screenCover.Visible);
            // The cover must fill exactly the customer monitor.
            Assert.Equal(_monitors[1].Bounds, Presentation.frm_screenCover.Bounds);
            // Red comes first because a.png is the saved cover; blue follows once the one-second
            // slideshow delay has passed.
            Assert.True(WaitFor(() => PixelAt(_monitors[1].Bounds) == Color.Red.ToArgb()));
            Assert.True(WaitFor(() => PixelAt(_monitors[1].Bounds) == Color.Blue.ToArgb()));
        }

        // The page's StartConfiguration mirrors the main monitor, its ShowFinanceQuery brings the cover back.
        [Fact]
        public void ThePagesStartConfigurationMirrorsTheMainMonitorAndShowFinanceQueryBringsTheCoverBack()
        {
            // The DualMonitor is installed as Presentation.dualMonitor, the instance the page's
            // calls are expected to act on; Dispose restores the original.
            var dualMonitor = Presentation.dualMonitor = Make(CoverSettings());
            // This records IsMirrored for each change, and the test expects exactly the sequence
            // on, then off.
            var changes = new List<bool>();
            dualMonitor.DisplaySettingChanged += (sender, e) => changes.Add(e.IsMirrored);
            Cursor.Position = Center(_monitors[0].Bounds); // the salesperson works on the main monitor
            using (var view = new PresentationView(Properties.Settings.Default.AoaPresentation_V5Url + "/Make"))
            {
                view.Show();
                // The view's normal bounds are kept so that ShowFinanceQuery can be checked to
                // restore both its size and its place.
                var normal = view.Bounds;
                // The single object registered with the browser's JavaScript repository is the
                // page's bridge, so calling it here does what the page's script would do.
                var page = (CEFBoundObject)view.Controls.OfType<ChromiumWebBrowser>().Single().JavascriptObjectRepository.Objects.Values.Single();

                page.StartConfiguration();
                Assert.Equal(_monitors[0].Bounds, view.Bounds);
                Assert.True(dualMonitor.IsMirrored());
                // A white centre pixel on monitor 1 is taken as the mirrored main monitor, which
                // replaces the red or blue cover.
                Assert.True(WaitFor(() => PixelAt(_monitors[1].Bounds) == Color.White.ToArgb()));
                Assert.True(WaitFor(() => !Presentation.frm_screenCover.Visible));

                page.ShowFinanceQuery();
                Assert.False(dualMonitor.IsMirrored());
                Assert.True(Presentation.frm_screenCover.Visible);
                // The check is "not white" rather than a set colour because the slideshow may be
                // on either image by then.
                Assert.True(WaitFor(() => PixelAt(_monitors[1].Bounds) != Color.White.ToArgb()));
                Assert.Equal(normal, view.Bounds);
                Assert.Equal(new[] { true, false }, changes);
            }
        }

        // Apply hides and shows every open form, the mirror's windows too, which belong to another thread.
        [Fact]
        public void DisplaySettingsApplyWhileMirroredReturnsAndTheMirroringStillTurnsOff()
        {
            // Mirroring is switched on first, so that Apply runs while the mirror's windows are
            // open.
            var dualMonitor = Presentation.dualMonitor = Make(CoverSettings());
            Assert.True(dualMonitor.SetMirrorMode(true));
            using (var form = new Settings())
            {
                form.Show();
                // Reaching the next line at all is the check that Apply returns while mirroring is
                // active.
                Find<Button>(form, "btn_submit").PerformClick();
            }
            // Exactly one mirror window must exist, and it must still be visible after Apply has
            // hidden and shown the forms.
            Assert.True(Application.OpenForms.OfType<MirrorWindow>().Single().Visible);

            Assert.True(dualMonitor.SetMirrorMode(false));
            // Ending the mirroring brings the cover back.
            Assert.True(Presentation.frm_screenCover.Visible);
        }

        [Fact]
        public void DisplaySettingsApplySavesAndCancelReloadsTheSavedState()
        {
            // Only the mirror source is saved, and DualMonitorEnabled starts false, so ticking the
            // box is a real change.
            Presentation.dualMonitor = Make(new UserSettings { MirrorSourceHashKey = _monitors[0].TargetId.ToString() });
            using (var form = new Settings())
            {
                form.Show();
                // Pending messages are processed so that the form's show-time work has filled the
                // combo box before it is read.
                Application.DoEvents();
                // The combo box holds one entry per monitor.
                Assert.Equal(_monitors.Count, Find<ComboBox>(form, "cb_Mirror_Source_Monitor").Items.Count);
                var enable = Find<CheckBox>(form, "cb_DualMonitor_enable");
                var delay = Find<TextBox>(form, "txt_SlideshowDelay");
                var apply = Find<Button>(form, "btn_submit");

                enable.Checked = true;
                // "ab" is not an integer in the range 1 to 99, so Apply shows exactly one box. It
                // also resets the text to "3" and leaves the saved delay at the constructor's 1.
                delay.Text = "ab";
                Assert.Equal(new[] { "For Slideshow Delay option please enter integer value within range [1 to 99] seconds" },
                    MessageBoxes.ShownBy(apply.PerformClick));
                Assert.Equal("3", delay.Text);
                Assert.Equal(1, Properties.Settings.Default.slideshow_delay);

                delay.Text = "5";
                // A valid value is written and saved: 5.
                apply.PerformClick();
                Assert.Equal(5, Properties.Settings.Default.slideshow_delay);

                // The boxes write into the settings in memory; Cancel reloads the saved state.
                enable.Checked = false;
                // Cancel hides the form. Enable stays true because Apply saved it before the box
                // was unticked.
                Find<Button>(form, "btn_Cancel").PerformClick();
                Assert.False(form.Visible);
                Assert.True(Presentation.dualMonitor.Enable);
                // A new Settings instance reads the saved file, independently of the Default
                // instance in memory.
                Assert.True(new Properties.Settings().DualMonitorSettings.DualMonitorEnabled);
            }
        }

        /// <summary>
        /// The three cases are: no source, no target, and source and target with the same TargetId.
        /// </summary>
        [Theory]
        [InlineData(null, 2u)]
        [InlineData(1u, null)]
        [InlineData(1u, 1u)]
        public void SetMirrorModeRefusesWithoutTwoDifferentMonitors(uint? source, uint? target)
        {
            var dualMonitor = Make(new UserSettings());
            var changes = 0;
            dualMonitor.DisplaySettingChanged += (sender, e) => changes++;
            // The monitors are built by hand and need not match real ones; only the source carries
            // the real adapter id.
            dualMonitor.MirrorSource = source.HasValue ? new MonitorInfo { TargetId = source.Value, AdapterId = _monitors[0].AdapterId } : null;
            dualMonitor.MirrorTarget = target.HasValue ? new MonitorInfo { TargetId = target.Value } : null;

            Assert.False(dualMonitor.SetMirrorMode(true));
            Assert.False(dualMonitor.IsMirrored());
            // A refused call must not raise DisplaySettingChanged.
            Assert.Equal(0, changes);
        }

        // A cover's folder is registered once (Load registers the saved one), never the default
        // folder; a cover whose folder is off the list is looked for in the default folder.
        [Fact]
        public void CoverFoldersAreRegisteredOnceAndResolveTheSavedCover()
        {
            // The saved cover lies in a folder that is on no list; Load registers "/old" from it,
            // as the folder list below shows.
            var saved = new UserSettings { FlashScreenCover = "/old/b.png" };
            var dualMonitor = Make(saved);
            var defaultFolder = Path.Combine(Helper.FileRoot(), DualMonitor.c_screenCoverSubFolder);
            Assert.Equal("/old/b.png", dualMonitor.FlashScreenCover);

            // Two images from one folder register that folder only once, and the default folder is
            // never registered, which leaves "/old" and then _covers.
            dualMonitor.RegisterScreenCoverImportFolder(Path.Combine(_covers, "a.png"));
            dualMonitor.RegisterScreenCoverImportFolder(Path.Combine(_covers, "b.png"));
            dualMonitor.RegisterScreenCoverImportFolder(Path.Combine(defaultFolder, "x.png"));
            Assert.Equal(new[] { "/old", _covers }.Select(DualMonitor.FormatPathForHash), Properties.Settings.Default.DualMonitorSettings.ScreenCoverFolders);

            // DeRegister returns false for the default folder, which was never registered. It also
            // takes either an image path or a folder path.
            Assert.False(dualMonitor.DeRegisterScreenCoverImportFolder(Path.Combine(defaultFolder, "x.png")));
            Assert.True(dualMonitor.DeRegisterScreenCoverImportFolder(_covers));
            // A second removal of the same folder returns false.
            Assert.False(dualMonitor.DeRegisterScreenCoverImportFolder(_covers));
            Assert.True(dualMonitor.DeRegisterScreenCoverImportFolder("/old/b.png"));
            // With "/old" gone, the cover keeps its file name but is looked for in the default
            // folder.
            Assert.Equal(Path.Combine(defaultFolder, "b.png"), dualMonitor.FlashScreenCover);
            // Without any saved cover, FlashScreenCover is an empty string rather than null.
            Assert.Equal("", Make(new UserSettings()).FlashScreenCover);
        }

        [Fact]
        public void MonitorsAreRestoredByTargetIdAndAnUnknownOneIsDropped()
        {
            // "12345" matches no monitor, so it plays the part of the unknown target.
            var saved = new UserSettings { MirrorSourceHashKey = _monitors[0].TargetId.ToString(), MirrorTargetHashKey = "12345" };
            var dualMonitor = Make(saved);

            // The source is matched by TargetId and picks up the live monitor's AdapterId.
            Assert.Equal(_monitors[0].AdapterId, dualMonitor.MirrorSource.AdapterId);
            Assert.Null(dualMonitor.MirrorTarget);
            // The unknown target key is cleared in the saved settings and not just ignored.
            Assert.Equal("", Properties.Settings.Default.DualMonitorSettings.MirrorTargetHashKey);
        }

        // An old cover is kept when its folder is on the old list.
        [Theory]
        [InlineData(null)]
        [InlineData("a.png")]
        public void TheOldMachineWideSettingsFileIsMergedWhenNothingIsSaved(string cover)
        {
            // The null case gives an empty cover; "a.png" gives a path inside _covers, which is on
            // the old folder list.
            cover = cover == null ? "" : Path.Combine(_covers, cover);
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MachineWideSettings");
            // With no file present, MergeOldSaveData returns null.
            Assert.Null(Make(new UserSettings()).MergeOldSaveData());
            try
            {
                // Unreadable content also gives null, and no exception is raised.
                File.WriteAllBytes(file, new byte[] { 0xFF, 0xFF, 0xFF });
                Assert.Null(Make(new UserSettings()).MergeOldSaveData());

                using (var stream = File.Create(file))
                {
                    // The file is written with protobuf-net, in the MachineWideSettings shape.
                    Serializer.Serialize(stream, new MachineWideSettings { DualMonitorEnabled = true, FlashScreenCover = cover, ToggleButtonX = 7,
                        ScreenCoverFolders = { DualMonitor.FormatPathForHash(_covers) },
                        MirrorSourceHashKey = _monitors[0].TargetId.ToString(), MirrorTargetHashKey = _monitors[1].TargetId.ToString() });
                }
                // Nothing is saved here (null), so constructing the DualMonitor merges the file;
                // every assertion below reads a value that came from it.
                var dualMonitor = Make(null);
                Assert.True(dualMonitor.Enable);
                Assert.Equal(_monitors[1].AdapterId, dualMonitor.MirrorTarget.AdapterId);
                Assert.Equal(7, Properties.Settings.Default.DualMonitorSettings.ToggleButtonX);
                Assert.Equal(cover, dualMonitor.FlashScreenCover);
            }
            finally
            {
                // The file is deleted in the finally block, so the machine-wide file never
                // outlives the test.
                File.Delete(file);
            }
        }

        /// <summary>
        /// The cover is enabled with a.png from a registered folder, and monitor 0 is mirrored onto
        /// monitor 1.
        /// </summary>
        private UserSettings CoverSettings()
        {
            return new UserSettings { DualMonitorEnabled = true, FlashScreenCover = Path.Combine(_covers, "a.png"),
                ScreenCoverFolders = { DualMonitor.FormatPathForHash(_covers) },
                MirrorSourceHashKey = _monitors[0].TargetId.ToString(), MirrorTargetHashKey = _monitors[1].TargetId.ToString() };
        }

        // A DualMonitor on these saved settings (null: none). Its finalizer would reach for the cover
        // from another thread, so it is suppressed.
        private DualMonitor Make(UserSettings saved)
        {
            // The settings are saved before construction because the new DualMonitor reads the
            // saved settings.
            Properties.Settings.Default.DualMonitorSettings = saved;
            Properties.Settings.Default.Save();
            var dualMonitor = new DualMonitor();
            GC.SuppressFinalize(dualMonitor);
            // The instance is recorded so that Dispose switches its mirroring off.
            _made.Add(dualMonitor);
            return dualMonitor;
        }

        private void SaveImage(string name, Color color)
        {
            // The image is one solid colour, so whatever part of it lands under the sampled centre
            // pixel has that colour, however it is scaled.
            using (var image = new Bitmap(64, 48))
            using (var g = Graphics.FromImage(image))
            {
                g.Clear(color);
                image.Save(Path.Combine(_covers, name));
            }
        }

        private static Point Center(Rectangle bounds)
        {
            // The centre uses integer halves: bounds (1920, 0, 1280, 1024) give (2560, 512).
            return new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
        }

        private static int PixelAt(Rectangle bounds)
        {
            using (var pixel = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(pixel))
            {
                // One screen pixel is copied. It is compared as an ARGB int because Color equality
                // also compares names, so Color.Red would not equal a colour read from a bitmap.
                g.CopyFromScreen(Center(bounds), Point.Empty, new Size(1, 1));
                return pixel.GetPixel(0, 0).ToArgb();
            }
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // The condition is polled every 50 ms for up to five seconds. DoEvents lets this
            // thread's timers and painting run between checks, and a timeout returns false so the
            // Assert.True around it fails.
            for (var end = DateTime.Now.AddSeconds(5); DateTime.Now < end; Thread.Sleep(50))
            {
                Application.DoEvents();
                if (condition())
                    return true;
            }
            return false;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // The search goes through nested controls; a name that is not found throws
            // IndexOutOfRangeException on [0].
            return (T)form.Controls.Find(name, true)[0];
        }
    }
}
