// SKELETON
using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    [ProtoContract]
    [Serializable]
    public class ConfigReplayer : global::Common.SingleFileObject<ConfigReplayer>
    {
        private static ConfigReplayer config;

        public static ConfigReplayer I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigReplayer().Load());
            }
        }

        [ProtoMember(1)]
        public bool SynscronizeHUDWithRealGame;
    }
}
