using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Settings of the last hands shown from the notes icon: showdowns only or all hands, and the
    /// smallest pot, in big blinds, of a hand shown. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigNotesIcon : global::Common.SingleFileObject<ConfigNotesIcon>
    {
        private static ConfigNotesIcon config;

        public static ConfigNotesIcon I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigNotesIcon().Load());
            }
        }

        [ProtoMember(1)]
        public bool ToShowOnlyWithShowdown;

        /// <summary>
        /// Hands whose final pot is smaller are not shown; 0 shows every hand.
        /// </summary>
        [ProtoMember(2)]
        public double MinPotSizeToShowInBB;
    }
}
