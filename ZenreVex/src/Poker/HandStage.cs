/*
 * Two stages, Preflop 0 and Postflop 1, serialized through protobuf.
 */
using ProtoBuf;

namespace ZenreVex.Poker
{
    [ProtoContract]
    public enum HandStage
    {
        Preflop,
        Postflop,
    }
}
