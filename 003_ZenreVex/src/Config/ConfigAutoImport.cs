using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Auto-import settings: the other tracker's database server last chosen. Stored as one file
    /// through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigAutoImport : global::Common.SingleFileObject<ConfigAutoImport>
    {
        private static ConfigAutoImport config;

        public static ConfigAutoImport I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigAutoImport().Load());
            }
        }

        /// <summary>
        /// Null until a server is chosen.
        /// </summary>
        [ProtoMember(1)]
        public ServerConnection SideServerConnection;
    }
}
