using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// One hand on the preflop diagram: its cell in the 13x13 grid and how the player acted.
    /// HandId is 0 when the hand itself was not kept.
    /// </summary>
    [ProtoContract]
    public struct PreflopCellData
    {
        [ProtoMember(1)]
        public int HandId;
        [ProtoMember(2)]
        public short CellNmb;
        /// <summary>
        /// The date the hand was played, as a date hash (see DateExtensions.ToDateHash).
        /// </summary>
        [ProtoMember(3)]
        public ushort DateHash;
        [ProtoMember(4)]
        public bool IsRaise;
        [ProtoMember(5)]
        public bool IsVsHero;
        [ProtoMember(6)]
        public int BetSizingId;
        [ProtoMember(7)]
        public float ActionProfit;
    }
}
