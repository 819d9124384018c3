using System;
using ProtoBuf;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// A saved range research report: which players it takes (game type, room, colour marker,
    /// regulars or fish, base stats ranges and a true-or-false expression over their stats) and
    /// the popup that shows the result.
    /// </summary>
    [ProtoContract]
    public class RangeReport : MultiEntity
    {
        [ProtoMember(1)]
        public BaseStatsRange BaseStatsRange = new BaseStatsRange();
        /// <summary>
        /// An empty expression takes every player.
        /// </summary>
        [ProtoMember(2)]
        public StatisticalExpression Expression = new StatisticalExpression("", new int[0]);
        [ProtoMember(3)]
        public bool IsReg;
        [ProtoMember(4)]
        public bool IsFish;
        /// <summary>
        /// Guid.Empty takes players with any marker or none.
        /// </summary>
        [ProtoMember(5)]
        public Guid ColorMarkerId;
        [ProtoMember(6)]
        public int GameTypeOptionId;
        [ProtoMember(7)]
        public int PopupProfileId;
        /// <summary>
        /// Null takes every room.
        /// </summary>
        [ProtoMember(8)]
        public Rooms? Room;
    }
}
