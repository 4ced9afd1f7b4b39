using System.Drawing;

namespace AOAMonitorInterface
{
    /// <summary>
    /// One monitor of the machine as GetMonitors found it.
    /// </summary>
    public class MonitorInfo
    {
        /// <summary>
        /// Derived from the device name, so the same monitor keeps it from run to run.
        /// </summary>
        public uint TargetId { get; set; }

        /// <summary>
        /// The device name; MonitorInterface.Start takes it.
        /// </summary>
        public string AdapterId { get; set; }

        public Rectangle Bounds { get; set; }

        public string DisplayString { get; set; }
    }
}
