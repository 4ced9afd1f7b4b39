using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using log4net;

namespace AOAMonitorInterface
{
    /// <summary>
    /// Lists the machine's monitors and mirrors one of them onto the others in software: a
    /// MirrorWindow on each other monitor shows the source monitor's picture. The windows run on
    /// a thread of their own, so Start and Stop work from any thread.
    /// </summary>
    public class MonitorInterface
    {
        private readonly ILog _log;
        private List<MirrorWindow> _windows;
        private Control _mirrorThread;

        /// <summary>
        /// tempFolder is where a janky mirror would keep its frames; this one keeps none.
        /// </summary>
        public MonitorInterface(ILog log, string tempFolder)
        {
            _log = log;
        }

        public bool Mirrored
        {
            get { return _windows != null; }
        }

        public List<MonitorInfo> GetMonitors()
        {
            var monitors = new List<MonitorInfo>();
            foreach (var screen in Screen.AllScreens)
            {
                monitors.Add(new MonitorInfo
                {
                    TargetId = HashName(screen.DeviceName),
                    AdapterId = screen.DeviceName,
                    Bounds = screen.Bounds,
                    DisplayString = string.Format("{0} ({1} x {2}){3}", screen.DeviceName, screen.Bounds.Width,
                        screen.Bounds.Height, screen.Primary ? " Main" : "")
                });
            }
            return monitors;
        }

        /// <summary>
        /// Shows the monitor named adapterId on every other monitor until Stop. Does nothing when
        /// no monitor has that name or there is no other monitor.
        /// </summary>
        public void Start(string adapterId)
        {
            Stop();
            var monitors = GetMonitors();
            var source = monitors.Find(x => x.AdapterId == adapterId);
            var targets = monitors.FindAll(x => x.AdapterId != adapterId);
            if (source == null || targets.Count == 0)
            {
                _log.Warn("MonitorInterface.Start: nothing to mirror from " + adapterId);
                return;
            }

            var windows = new List<MirrorWindow>();
            MirrorThread().Invoke(new MethodInvoker(() =>
            {
                foreach (var target in targets)
                {
                    var window = new MirrorWindow(source.Bounds, target.Bounds);
                    windows.Add(window);
                    window.Show();
                }
            }));
            _windows = windows;
            _log.Info("MonitorInterface: mirroring " + adapterId);
        }

        /// <summary>
        /// The same software mirror as Start.
        /// </summary>
        public void Start_Janky(string adapterId)
        {
            Start(adapterId);
        }

        /// <summary>
        /// Closes the mirror windows; does nothing when not mirroring.
        /// </summary>
        public void Stop()
        {
            var windows = _windows;
            if (windows == null)
                return;

            _windows = null;
            _mirrorThread.Invoke(new MethodInvoker(() => windows.ForEach(x => x.Close())));
            _log.Info("MonitorInterface: mirroring stopped");
        }

        /// <summary>
        /// The mirror windows live on a background thread that keeps its message loop for the
        /// life of the process (Mono's Application.ExitThread would end the main loop too). The
        /// returned control belongs to that thread.
        /// </summary>
        private Control MirrorThread()
        {
            if (_mirrorThread == null)
            {
                var ready = new ManualResetEvent(false);
                var thread = new Thread(() =>
                {
                    _mirrorThread = new Control();
                    _mirrorThread.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.WaitOne();
            }
            return _mirrorThread;
        }

        /// <summary>
        /// FNV-1a of the device name: the same name always gives the same id.
        /// </summary>
        private static uint HashName(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            return hash;
        }
    }
}
