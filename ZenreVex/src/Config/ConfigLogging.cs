using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Which of the verbose log sessions write. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigLogging : global::Common.SingleFileObject<ConfigLogging>
    {
        private static ConfigLogging config;

        public static ConfigLogging I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigLogging().Load());
            }
        }

        /// <summary>
        /// The HUD session and every table, table name and player session.
        /// </summary>
        [ProtoMember(1)]
        public bool EnableHudLogging;

        [ProtoMember(2)]
        public bool EnableAutoImportLogging;

        [ProtoMember(3)]
        public bool EnableDatabaseLogging;
    }
}
