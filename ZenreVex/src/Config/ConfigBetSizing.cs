using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// The bet sizing options the stats are split by. Stored as one file through protobuf, and as
    /// a part of each filter that has bet sizing of its own.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigBetSizing : global::Common.SingleFileObject<ConfigBetSizing>
    {
        private static ConfigBetSizing config;

        public static ConfigBetSizing I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigBetSizing().Load());
            }
        }

        [ProtoMember(1)]
        public bool DoNotCalculateBetSizingStats;

        [ProtoMember(2)]
        public List<BetSizingOption> BetSizingOptions = new List<BetSizingOption>();
    }
}
