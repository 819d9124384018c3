using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Settings of the popups opened on a stat. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigPopupsOnStats : global::Common.SingleFileObject<ConfigPopupsOnStats>
    {
        private static ConfigPopupsOnStats config;

        public static ConfigPopupsOnStats I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigPopupsOnStats().Load());
            }
        }

        /// <summary>
        /// The description of the stat is shown in its popup.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool IsDescriptionVisible = true;
    }
}
