using System.Collections.Generic;
using ProtoBuf;

namespace Solravik.AutoUpdater.Util
{
    /// <summary>
    /// The dual monitor choices as older versions kept them for the whole machine, in the
    /// protobuf file "MachineWideSettings" (see ProtoSerializeFile).
    /// </summary>
    [ProtoContract]
    public class MachineWideSettings
    {
        [ProtoMember(1)]
        public bool DualMonitorEnabled { get; set; }
        [ProtoMember(2)]
        public string FlashScreenCover { get; set; } = "";
        [ProtoMember(3)]
        public string MirrorSourceHashKey { get; set; }
        [ProtoMember(4)]
        public string MirrorTargetHashKey { get; set; }
        [ProtoMember(5)]
        public bool PresentationFullscreenEnabled { get; set; }
        [ProtoMember(6)]
        public List<string> ScreenCoverFolders { get; set; } = new List<string>();
        [ProtoMember(7)]
        public int ToggleButtonMonitorHeight { get; set; }
        [ProtoMember(8)]
        public int ToggleButtonMonitorWidth { get; set; }
        [ProtoMember(9)]
        public int ToggleButtonX { get; set; }
        [ProtoMember(10)]
        public int ToggleButtonY { get; set; }
    }
}
