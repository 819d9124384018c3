using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.DataView
{
    /// <summary>
    /// How stat values are shown in the popups. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigPopupDataView : global::Common.SingleFileObject<ConfigPopupDataView>
    {
        private static ConfigPopupDataView config;

        public static ConfigPopupDataView I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigPopupDataView().Load());
            }
        }

        /// <summary>
        /// The value of the stat against the hero is shown beside or instead of the stat.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool ShowAutoVsHero = true;

        [ProtoMember(2, IsRequired = true)]
        public int MinOppsToShowAutoVsHero = 5;

        [ProtoMember(3, IsRequired = true)]
        public int MinOppsToSubstituteByAutoVsHero = 30;
    }
}
