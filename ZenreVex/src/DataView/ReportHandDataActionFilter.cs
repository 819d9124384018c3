using System;
using System.Linq;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Narrows a report to hands with chosen preflop situations and street action rows; an empty
    /// or null list leaves its street open. Protobuf member numbers are the saved format.
    /// </summary>
    [ProtoContract]
    public class ReportHandDataActionFilter : IEquatable<ReportHandDataActionFilter>
    {
        [ProtoMember(1)] public PreflopActionFacing[] PreflopActionFacings;
        [ProtoMember(2)] public PreflopActionRows[] PreflopActionRows;
        [ProtoMember(3)] public PostflopActionRows[] FlopActionRows;
        [ProtoMember(4)] public PostflopActionRows[] TurnActionRows;
        [ProtoMember(5)] public PostflopActionRows[] RiverActionRows;

        /// <summary>
        /// A hand passes only if every street passes. An open street (null or empty) passes any
        /// value.
        /// </summary>
        public bool Hits(ReportHandData data)
        {
            return Hits(PreflopActionFacings, data.PreflopActionFacing) &&
                   Hits(PreflopActionRows, data.PreflopActionRow) &&
                   Hits(FlopActionRows, data.FlopActionRow) &&
                   Hits(TurnActionRows, data.TurnActionRow) &&
                   Hits(RiverActionRows, data.RiverActionRow);
        }

        /// <summary>
        /// True when no street narrows the hands, so Hits would pass every hand.
        /// </summary>
        public bool HitsAllHands()
        {
            return IsOpen(PreflopActionFacings) && IsOpen(PreflopActionRows) && IsOpen(FlopActionRows) &&
                   IsOpen(TurnActionRows) && IsOpen(RiverActionRows);
        }

        /// <summary>
        /// Null and empty arrays count as the same. Otherwise arrays must hold the same values in
        /// the same order, so the same choices in another order are unequal.
        /// </summary>
        public bool Equals(ReportHandDataActionFilter other)
        {
            return other != null &&
                   Same(PreflopActionFacings, other.PreflopActionFacings) &&
                   Same(PreflopActionRows, other.PreflopActionRows) &&
                   Same(FlopActionRows, other.FlopActionRows) &&
                   Same(TurnActionRows, other.TurnActionRows) &&
                   Same(RiverActionRows, other.RiverActionRows);
        }

        private static bool IsOpen<T>(T[] selected) => selected == null || selected.Length == 0;

        private static bool Hits<T>(T[] selected, T value) => IsOpen(selected) || selected.Contains(value);

        private static bool Same<T>(T[] a, T[] b) => IsOpen(a) ? IsOpen(b) : !IsOpen(b) && a.SequenceEqual(b);
    }
}
