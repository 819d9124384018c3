using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Hud
{
    /// <summary>
    /// How stat values are shown in the HUD. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigHudDataView : global::Common.SingleFileObject<ConfigHudDataView>
    {
        private static ConfigHudDataView config;

        public static ConfigHudDataView I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigHudDataView().Load());
            }
        }

        /// <summary>
        /// Small opportunity counts are shown beside the values.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool ShowOpportunities = true;

        /// <summary>
        /// The value of the stat against the hero is shown beside or instead of the stat.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public bool ShowAutoVsHero = true;

        [ProtoMember(3, IsRequired = true)]
        public int MinOppsToShowAutoVsHero = 5;

        [ProtoMember(4, IsRequired = true)]
        public int MinOppsToSubstituteByAutoVsHero = 30;
    }
}
