using System;
using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// A colour that marks a kind of player.
    /// </summary>
    [ProtoContract]
    public class ColorMarker
    {
        [ProtoMember(1)]
        public Guid Id;
        /// <summary>
        /// A colour such as "#FF2C2C2C".
        /// </summary>
        [ProtoMember(2)]
        public string Color;
        [ProtoMember(3)]
        public bool IsReg;
        [ProtoMember(4)]
        public string Description;
    }
}
