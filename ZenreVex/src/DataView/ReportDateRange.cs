/*
 * Holds a report date filter as protobuf-serialized flags, counts and explicit dates, and turns it
 * into a concrete DateRange relative to the current local time. GetDateRange does the conversion,
 * and Hits and Intersects build on it to test a single moment or a period. A filter that yields no
 * range matches everything. Equals compares the stored settings, not the computed ranges.
 */
using System;
using Common;
using ProtoBuf;

namespace ZenreVex.DataView
{
    [ProtoContract]
    public class ReportDateRange : IEquatable<ReportDateRange>
    {
        [ProtoMember(1)]
        public bool AllTime { get; set; }

        [ProtoMember(2)]
        public bool Today { get; set; }

        [ProtoMember(3)]
        public bool Yesterday { get; set; }

        [ProtoMember(4)]
        public bool ThisWeek { get; set; }

        [ProtoMember(5)]
        public bool LastWeek { get; set; }

        [ProtoMember(6)]
        public bool ThisMonth { get; set; }

        [ProtoMember(7)]
        public bool LastMonth { get; set; }

        [ProtoMember(8)]
        public bool ThisYear { get; set; }

        [ProtoMember(9)]
        public bool LastYear { get; set; }

        [ProtoMember(10)]
        public bool IsLastHoursSelected { get; set; }

        [ProtoMember(11)]
        public bool IsLastDaysSelected { get; set; }

        [ProtoMember(12)]
        public bool IsSpecificDatesSelected { get; set; }

        [ProtoMember(13)]
        public int LastHoursCount { get; set; }

        [ProtoMember(14)]
        public int LastDaysCount { get; set; }

        [ProtoMember(15)]
        public DateTime DateStarts { get; set; }

        [ProtoMember(16)]
        public DateTime DateEnds { get; set; }
        
        /// <summary>
        /// A null range means no restriction, so every date hits.
        /// </summary>
        public bool Hits(DateTime date) => GetDateRange()?.Contains(date) ?? true;

        public bool Intersects(DateTime dateStart, DateTime dateEnd)
        {
            var dr = GetDateRange();
            // With no range selected, any period counts as overlapping.
            if (dr == null) return true;
            // Counts as overlapping when either endpoint falls inside the range, or when the
            // period starts before the range and ends at or after its end.
            return dr.Contains(dateStart) ? true : dr.Contains(dateEnd) || dateStart < dr.StartDate && dateEnd >= dr.EndDate;
        }

        /// <summary>
        /// Checks the flags in a fixed order and returns the range for the first one that is set,
        /// so an earlier flag wins when several are true. The range is rebuilt from DateTime.Now on
        /// each call, so the result moves with the clock.
        /// </summary>
        public DateRange GetDateRange()
        {
            var now = DateTime.Now;
            
            if (Today) return new DateRange(DateTime.Today, now);

            // Runs from midnight yesterday to midnight today, not up to now.
            if (Yesterday) {
                var dateTime = DateTime.Today;
                return new DateRange(dateTime.AddDays(-1), DateTime.Today);
            }

            if (ThisWeek) return new DateRange(now.StartOfWeek(DayOfWeek.Monday), now);

            // LastWeek, LastMonth and LastYear are rolling windows ending now, not previous
            // calendar periods.
            if (LastWeek) return new DateRange(now.AddDays(-7), now);

            if (ThisMonth) return new DateRange(new DateTime(now.Year, now.Month, 1), now);

            if (LastMonth) return new DateRange(now.AddMonths(-1), now);

            if (ThisYear) return new DateRange(new DateTime(now.Year, 1, 1), now);

            if (LastYear) return new DateRange(now.AddYears(-1), now);

            // For example, a LastHoursCount of 6 gives the six hours before now; LastDaysCount
            // works the same way in days.
            if (IsLastHoursSelected) return new DateRange(now.AddHours(-LastHoursCount), now);

            if (IsLastDaysSelected) return new DateRange(now.AddDays(-LastDaysCount), now);

            // AllTime is checked only when no explicit dates are chosen. If neither is set, null
            // is returned and callers treat the filter as matching everything.
            if (!IsSpecificDatesSelected)
            {
                if (AllTime) return new DateRange(DateTime.MinValue, DateTime.MaxValue);
                return null;
            }

            // An end at exactly midnight is read as a whole day, so it moves to the next midnight
            // and that day's events fall inside the range.
            if (DateEnds.Hour == 0 && DateEnds.Minute == 0) return new DateRange(DateStarts, DateEnds.AddDays(1));

            return new DateRange(DateStarts, DateEnds);
        }

        /// <summary>
        /// Compares every stored member, including counts and dates whose flag is off, so two
        /// filters that yield the same range can still be unequal.
        /// </summary>
        public bool Equals(ReportDateRange other)
        {
            return AllTime == other.AllTime &&
                   Today == other.Today &&
                   Yesterday == other.Yesterday &&
                   ThisWeek == other.ThisWeek &&
                   LastWeek == other.LastWeek &&
                   ThisMonth == other.ThisMonth &&
                   LastMonth == other.LastMonth &&
                   ThisYear == other.ThisYear &&
                   LastYear == other.LastYear &&
                   IsLastHoursSelected == other.IsLastHoursSelected &&
                   IsLastDaysSelected == other.IsLastDaysSelected &&
                   IsSpecificDatesSelected == other.IsSpecificDatesSelected &&
                   LastHoursCount == other.LastHoursCount &&
                   LastDaysCount == other.LastDaysCount &&
                   DateStarts == other.DateStarts &&
                   DateEnds == other.DateEnds;
        }
    }
}
