/*
 * Turns dd/MM/yyyy text into DateTime, formats dates as relative or short text, and packs a date
 * into a ushort day code that IncrementDays shifts and ToDateTime unpacks.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Common
{
    public static class DateExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToDate(this string dateStr)
        {
            DateTime date;
            if (DateTime.TryParseExact(dateStr, "dd/MM/yyyy HH:mm:ss", null, DateTimeStyles.None, out date))
                return date;
            if (DateTime.TryParseExact(dateStr, "dd/MM/yyyy", null, DateTimeStyles.None, out date))
                return date;
            // Neither format matched, so this is the default(DateTime) that a failed parse leaves,
            // which GetDaysString turns into null.
            return date;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToShortDateBy1Year(this DateTime date)
        {
            double diffInDays = (DateTime.Now - date).TotalDays;
            // A date a year or more old gives the culture's short date; newer or future dates give
            // unpadded day/month, e.g. 5 March gives "5/3".
            if (diffInDays >= 365)
                return date.ToShortDateString();
            return $"{date.Day}/{date.Month}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort ToDateHash(this DateTime datetime)
        {
            // E.g. 1 February 2015 gives 5 * 1000 + 32 = 5032; years 2010 to 2075 keep the result
            // within a ushort.
            int hash = (datetime.Year - 2010) * 1000 + datetime.DayOfYear;
            return (ushort) hash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort IncrementDays(this ushort date, ushort daysToincrement)
        {
            int day, year;
            // Reads the value in the ToDateHash layout: the year offset times 1000 plus the day of
            // the year.
            day = date % 1000;
            year = date / 1000;

            day += daysToincrement;
            // A single rollover of a fixed 365 days: 5360 plus 10 gives day 370, hence year 6, day
            // 5, code 6005.
            if (day > 365)
            {
                day -= 365;
                year++;
            }
            return (ushort)(year * 1000 + day);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToDateTime(this ushort date)
        {
            // The inverse of ToDateHash: the first of January of the year, plus the day of the
            // year less one.
            return new DateTime(2010 + date / 1000, 1, 1).AddDays(date % 1000 - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDaysString(this DateTime date)
        {
            if (date == DateTime.MinValue)
                return null;
            TimeSpan diff = DateTime.Now - date;
            double days = diff.TotalDays;
            // Future dates also give "today", as their difference is negative.
            if (days < 1)
                return "today";
            if (days < 2)
                return "yesterday";
            if (days < 90)
                return Math.Round(days) + " d. ago";
            diff = DateTime.Now - date;
            // Beyond 90 days, months are days over 30 with halves rounded to even: 200 days gives
            // 6.67, so "7 m. ago".
            return Math.Round(diff.TotalDays / 30) + " m. ago";
        }
    }
}
