using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text between the first occurrence of first and the next occurrence of next after
        /// it; null when either is missing.
        /// </summary>
        public static string BetweenFirstAndNext(this string str, string first, string next)
        {
            var start = str.IndexOf(first, System.StringComparison.Ordinal);
            if (start == -1) return null;
            start += first.Length;
            var end = str.IndexOf(next, start, System.StringComparison.Ordinal);
            return end == -1 ? null : str.Substring(start, end - start);
        }

        /// <summary>
        /// The text after the first occurrence of separator; the whole text when it is missing.
        /// </summary>
        public static string FromFirstToEnd(this string str, string separator)
        {
            var index = str.IndexOf(separator, System.StringComparison.Ordinal);
            return index == -1 ? str : str.Substring(index + separator.Length);
        }

        /// <summary>
        /// The text after the last occurrence of separator; the whole text when it is missing.
        /// </summary>
        public static string FromLastToEnd(this string str, string separator)
        {
            var index = str.LastIndexOf(separator, System.StringComparison.Ordinal);
            return index == -1 ? str : str.Substring(index + separator.Length);
        }

        public static string CutLastChar(this string str)
        {
            return str.Substring(0, str.Length - 1);
        }

        /// <summary>
        /// The text's lines without their line breaks, empty lines left out.
        /// </summary>
        public static List<string> GetStrokes(this string str)
        {
            return str.Split('\n').Select(x => x.TrimEnd('\r')).Where(x => x.Length > 0).ToList();
        }

        /// <summary>
        /// The integer the text writes, e.g. "-1"; throws when it writes none.
        /// </summary>
        public static int ToInt(this string str)
        {
            return int.Parse(str, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string RemoveSpaces(this string str)
        {
            return str.Replace(" ", "");
        }

        /// <summary>
        /// The text with every occurrence of value taken out.
        /// </summary>
        public static string Remove(this string str, string value)
        {
            return str.Replace(value, "");
        }

        /// <summary>
        /// The text without its last count characters.
        /// </summary>
        public static string RemoveLast(this string str, int count)
        {
            return str.Substring(0, str.Length - count);
        }
    }
}
