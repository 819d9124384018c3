/*
 * Formats doubles for display: a rounding helper that snaps near-integers, an infinity-aware
 * invariant formatter, and a thousands-grouped formatter that shortens whole millions to "M".
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    public static class DoubleExtensions
    {
        /// <summary>
        ///     Rounds value to 8 decimal places, so a value very close to an integer, like 24.999999999, converts to 25
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double RoundDeviation(this double value)
        {
            return Math.Round(value, 8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringOrInfinityChar(this double value, int? round = 2)
        {
            if (double.IsPositiveInfinity(value))
                return "∞";
            if (double.IsNegativeInfinity(value))
                return "-∞";
            // Invariant culture keeps '.' as the decimal point; NaN is not caught above and prints
            // as "NaN".
            return round.HasValue
                ? Math.Round(value, round.Value).ToString(CultureInfo.InvariantCulture)
                : value.ToString(CultureInfo.InvariantCulture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringWithComma(this double value)
        {
            if (value >= 1000000)
            {
                // The int cast drops fractions, so 3000000.4 also prints "3M".
                if ((int) value % 1000000 == 0)
                {
                    return (int) value / 1000000 + "M";
                }
            }
            string str = value.ToString("N2");

            // N2 follows the current culture; with a '.' decimal point, 1234 gives "1,234.00" and
            // then "1,234".
            if (str.EndsWith(".00"))
                return str.Substring(0, str.Length - 3);

            return str;
        }
    }
}
