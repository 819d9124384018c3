using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Import
{
    /// <summary>
    /// Import settings: the period of hands to import and the folder imported last. Stored as one
    /// file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigImport : global::Common.SingleFileObject<ConfigImport>
    {
        /// <summary>
        /// How often the statistics being built are written to the database.
        /// </summary>
        public const int SavePlayersCacheIntervalSec = 60;

        private static ConfigImport config;

        public static ConfigImport I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigImport().Load());
            }
        }

        /// <summary>
        /// Only hands played in this many last months are imported; 0 imports all.
        /// </summary>
        [ProtoMember(1)]
        public int LastMonthsToImport;

        [ProtoMember(2)]
        public string LastImportDirectory;
    }
}
