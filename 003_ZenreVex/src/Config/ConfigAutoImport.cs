using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Auto-import settings: the folders watched for hand history files and the other tracker's
    /// database server last chosen. Stored as one file through protobuf.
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

        /// <summary>
        /// The folders, with their subfolders, whose new hand history files are imported.
        /// </summary>
        [ProtoMember(2)]
        public List<string> AutoImportFolders = new List<string>();
    }
}
