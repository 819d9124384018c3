using System;
using System.Collections.Generic;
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
        [ProtoMember(1)]
        public List<BoardGroup> BoardGroups = new List<BoardGroup>();
    }
}
