/*
 * Pairs a Range with a color string, stored as protobuf fields 1 and 2 and also marked
 * [Serializable].
 */
namespace ZenreVex.Model
{
    using System;
    using ZenreVex.Common;
    using Range = ZenreVex.Common.Range;
    using ProtoBuf;

    [Serializable]
    [ProtoContract]
    public class ColorRange
    {
        [ProtoMember(1)]
        public Range Range;

        [ProtoMember(2)]
        public string Color;
    }
}
