using System;
using ProtoBuf;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Everything a report is narrowed by: the hand-data filter, the tournament filter and the
    /// range of rebuys. Protobuf member numbers are the saved format.
    /// </summary>
    [ProtoContract]
    public class ReportFilter : IEquatable<ReportFilter>
    {
        [ProtoMember(1)] public ReportHandDataFilter ReportHandDataFilter = new ReportHandDataFilter();
        [ProtoMember(2)] public TournamentInfoFilter TournamentInfoFilter = new TournamentInfoFilter();
        [ProtoMember(3)] public Range RebuysRange = new Range(0, 100);

        public bool IsRebuysRangeDefault => RebuysRange.Overlaps(new ReportFilter().RebuysRange);

        /// <summary>
        /// True when no part narrows the report, so filtering can be skipped.
        /// </summary>
        public bool HitsAllHands()
        {
            return ReportHandDataFilter.HitsAllHands() && TournamentInfoFilter.HitsAllHands() && IsRebuysRangeDefault;
        }

        public bool Equals(ReportFilter other)
        {
            return other != null && ReportHandDataFilter.Equals(other.ReportHandDataFilter) &&
                   TournamentInfoFilter.Equals(other.TournamentInfoFilter) && RebuysRange.Equals(other.RebuysRange);
        }
    }
}
