using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.DataView
{
    /// <summary>
    /// When the popups of the stats open. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigStatsPopupGeneral : global::Common.SingleFileObject<ConfigStatsPopupGeneral>
    {
        private static ConfigStatsPopupGeneral config;

        public static ConfigStatsPopupGeneral I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigStatsPopupGeneral().Load());
            }
        }

        /// <summary>
        /// A popup assigned to a stat opens on a click instead of on hover.
        /// </summary>
        [ProtoMember(1)]
        public bool OpenAssignedPopupOnMouseClick;

        /// <summary>
        /// A stat with an assigned popup doesn't open its own popup.
        /// </summary>
        [ProtoMember(2)]
        public bool HideDefaultPopupIfAssigned;

        /// <summary>
        /// How long, in milliseconds, the mouse has to rest on a stat before its popup opens.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public int HudHoverDelayMs = 300;

        [ProtoMember(4, IsRequired = true)]
        public int PopupHoverDelayMs = 300;

        public static int HoverDelay(bool isHud)
        {
            return isHud ? I.HudHoverDelayMs : I.PopupHoverDelayMs;
        }
    }
}
