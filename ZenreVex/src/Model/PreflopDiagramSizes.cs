/*
 * Diagram size setting with explicit values 0 to 2, serialized through protobuf.
 */
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public enum PreflopDiagramSizes
    {
        NoGridNoAbbreviations = 0, 
        GridNoAbbreviations = 1, 
        Abbreviations = 2
    }
}
