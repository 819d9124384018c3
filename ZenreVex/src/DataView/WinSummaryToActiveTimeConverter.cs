/*
 * Formats a WinGraphSummary's TimePlayed as the Active label followed by whole hours and leftover
 * minutes. Any other value makes the cast throw.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Properties;

namespace ZenreVex.DataView
{
    public class WinSummaryToActiveTimeConverter : MarkupConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var summary = (WinGraphSummary) value;
            // Example: 26 hours 5 minutes gives TotalHours truncated to 26 and Minutes 5, rather
            // than the TimeSpan's Hours of 2.
            return string.Format(
                "{0} {1}{2} {3}{4}", 
                Properties.Common.Active,
                (int) summary.TimePlayed.TotalHours, Properties.Common.HoursAbbreviation,
                summary.TimePlayed.Minutes, Properties.Common.MinutesAbbreviation);
        }
    }
}
