using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// General settings of the HUD over the tables. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigHudGeneral : global::Common.SingleFileObject<ConfigHudGeneral>
    {
        private static ConfigHudGeneral config;

        public static ConfigHudGeneral I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigHudGeneral().Load());
            }
        }

        /// <summary>
        /// Stat items can't be dragged on the tables.
        /// </summary>
        [ProtoMember(1)]
        public bool IsHudLocked;

        /// <summary>
        /// The HUD is laid out for the base table size and scaled to the real one.
        /// </summary>
        [ProtoMember(2)]
        public bool EnableHudScaling;

        /// <summary>
        /// How far, in pixels, the HUD area reaches beyond the table's client area on the left and
        /// right, and on the top and bottom.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public int HudAreaGapX = 20;

        [ProtoMember(4, IsRequired = true)]
        public int HudAreaGapY = 20;

        /// <summary>
        /// The HUD of a player who folded shows only his notes icon and hands counter.
        /// </summary>
        [ProtoMember(5)]
        public bool HideHudIfFolded;

        [ProtoMember(6)]
        public bool UpdateHudOnlyOnHerosAction;

        /// <summary>
        /// Stats in the HUD get GapBetweenStatsY as their left and top padding instead of their
        /// cell's own padding.
        /// </summary>
        [ProtoMember(7)]
        public bool CustomGapBetweenStats;

        [ProtoMember(8, IsRequired = true)]
        public double GapBetweenStatsY = 3;

        /// <summary>
        /// The horizontal counterpart of GapBetweenStatsY.
        /// </summary>
        [ProtoMember(9, IsRequired = true)]
        public double GapBetweenStatsX = 1;

        /// <summary>
        /// The HUD is hidden once hero has folded his hand.
        /// </summary>
        [ProtoMember(10)]
        public bool HideHudIfHeroFolded;

        /// <summary>
        /// The HUD is also shown for tables whose hand histories are converted from another
        /// format.
        /// </summary>
        [ProtoMember(11)]
        public bool EnableHudBasedOnConvertedHh;
    }
}
