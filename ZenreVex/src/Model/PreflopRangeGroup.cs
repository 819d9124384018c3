/*
 * A named preflop range stored as a bool array, serialized with protobuf.
 */
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class PreflopRangeGroup
    {
        [ProtoMember(1)] public bool[] PreflopRange;
        [ProtoMember(3)] public string Name;
    }
}
