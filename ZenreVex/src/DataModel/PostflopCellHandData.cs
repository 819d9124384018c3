using System.Collections.Generic;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// One hand on the postflop diagram: the diagram groups it hit and the board groups of its
    /// board. HandId is 0 when the hand itself was not kept.
    /// </summary>
    [ProtoContract]
    public class PostflopCellHandData
    {
        [ProtoMember(1)]
        public int HandId;
        [ProtoMember(2)]
        public List<int> Groups;
        [ProtoMember(3)]
        public List<int> BoardGroups;
        /// <summary>
        /// The date the hand was played, as a date hash (see DateExtensions.ToDateHash).
        /// </summary>
        [ProtoMember(4)]
        public ushort DateHash;
        [ProtoMember(5)]
        public bool IsVsHero;
        [ProtoMember(6)]
        public int BetSizingId;
        [ProtoMember(7)]
        public float ActionProfit;
    }
}
