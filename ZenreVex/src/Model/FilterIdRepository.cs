using System;
using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class FilterIdRepository : global::Common.SingleFileObject<FilterIdRepository>
    {
    }
}
