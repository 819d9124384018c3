using System;

namespace Common
{
    /// <summary>
    /// Calendar helpers for dates.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Midnight of the latest startDay on or before the date.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime date, DayOfWeek startDay)
        {
            int diff = (7 + (date.DayOfWeek - startDay)) % 7;
            return date.Date.AddDays(-diff);
        }
    }
}
