using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Replayer settings. Stored as one file through protobuf.
    /// </summary>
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

        /// <summary>
        /// The HUD on the replayer takes the places the user gave the HUD items at the live
        /// tables, and moving an item on either moves it on both.
        /// </summary>
        [ProtoMember(1)]
        public bool SynscronizeHUDWithRealGame;
    }
}
