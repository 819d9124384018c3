using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Settings of building the statistics after an import. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigStatsBuilding : global::Common.SingleFileObject<ConfigStatsBuilding>
    {
        private static ConfigStatsBuilding config;

        public static ConfigStatsBuilding I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigStatsBuilding().Load());
            }
        }

        /// <summary>
        /// Hero is taken automatically when he is a fish or the only regular left at the table.
        /// </summary>
        [ProtoMember(1)]
        public bool AutoHeroIsFishOr1RegLeft;
    }
}
