using System.Collections.Generic;

namespace AOAMonitorInterface
{
    /// <summary>
    /// The dual monitor choices, stored as XML in the user setting DualMonitorSettings.
    /// </summary>
    public class UserSettings
    {
        public bool DualMonitorEnabled { get; set; }
        public string FlashScreenCover { get; set; } = "";
        public string MirrorSourceHashKey { get; set; }
        public string MirrorTargetHashKey { get; set; }
        public bool PresentationFullscreenEnabled { get; set; }
        public List<string> ScreenCoverFolders { get; set; } = new List<string>();
        public int ToggleButtonMonitorHeight { get; set; }
        public int ToggleButtonMonitorWidth { get; set; }
        public int ToggleButtonX { get; set; }
        public int ToggleButtonY { get; set; }
    }
}
