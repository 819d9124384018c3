using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class FilterGroup : MultiEntity
    {
        /// <summary>
        /// The filter a hand has to pass to fall into the group.
        /// </summary>
        [ProtoMember(1)]
        public int FilterId;
        [ProtoMember(2)]
        public string Abbreviation;
        /// <summary>
        /// A colour such as "#FF2C2C2C".
        /// </summary>
        [ProtoMember(3)]
        public string Color;
        [ProtoMember(4)]
        public bool IsWeak;

        /// <summary>
        /// The id the group's hands are kept under in postflop diagrams.
        /// </summary>
        public short ShortId => (short)Id;
    }
}
