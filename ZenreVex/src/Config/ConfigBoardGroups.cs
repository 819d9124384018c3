using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// The board groups that filters refer to by id. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigBoardGroups : global::Common.SingleFileObject<ConfigBoardGroups>
    {
        private static ConfigBoardGroups config;

        public static ConfigBoardGroups I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigBoardGroups().Load());
            }
        }

        [ProtoMember(1)]
        public List<BoardGroup> BoardGroups = new List<BoardGroup>();
    }
}
