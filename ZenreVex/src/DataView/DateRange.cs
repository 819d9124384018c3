using System;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A period of time that includes its start and excludes its end.
    /// </summary>
    public class DateRange
    {
        public DateRange(DateTime startDate, DateTime endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public DateTime StartDate { get; }

        public DateTime EndDate { get; }

        public bool Contains(DateTime date) => date >= StartDate && date < EndDate;
    }
}
