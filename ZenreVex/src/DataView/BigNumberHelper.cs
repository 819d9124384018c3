using System.Globalization;

namespace ZenreVex.DataView
{
    public static class BigNumberHelper
    {
        /// <summary>
        /// A short form of a big number: 1234 gives "1.2k", 56789 gives "57k", 1234567 gives
        /// "1.2M"; numbers below 1000 are written as they are.
        /// </summary>
        public static string GetFormatted(int number)
        {
            if (number >= 1000000 || number <= -1000000)
                return Shorten(number / 1000000d) + "M";
            if (number >= 1000 || number <= -1000)
                return Shorten(number / 1000d) + "k";
            return number.ToString(CultureInfo.InvariantCulture);
        }

        private static string Shorten(double value)
        {
            return (value < 10 && value > -10 ? System.Math.Round(value, 1) : System.Math.Round(value)).ToString(CultureInfo.InvariantCulture);
        }
    }
}
