using System;
using Common;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
    public static class AutoDescriptionHelper
    {
        /// <summary>
        /// Describes the range under the label that descriptionsType gives in its static
        /// string property named like the field.
        /// </summary>
        public static string GetRangeDescription(Range range, string fieldName, Type descriptionsType)
        {
            return range.GetDescription((string)descriptionsType.GetProperty(fieldName).GetValue(null, null));
        }

        /// <summary>
        /// "name: left - right" with both ends rounded to digits decimals and an infinite right
        /// end shown as "∞". For example, Range(2, 10) named Players gives "Players: 2 - 10".
        /// </summary>
        public static string GetDescription(this Range range, string name, int digits = 2)
        {
            var right = double.IsPositiveInfinity(range.Right) ? "∞" : range.Right.Rounded(digits).ToString();
            return $"{name}: {range.Left.Rounded(digits)} - {right}";
        }
    }
}
