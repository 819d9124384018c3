using System.Linq;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Helpers for preflop ranges kept as one flag per starting-hand cell.
    /// </summary>
    public static class PreflopRangeHelper
    {
        /// <summary>
        /// A null range and a range with no cell selected both mean no restriction, so they are equal.
        /// </summary>
        public static bool AreRangesEqual(bool[] range1, bool[] range2)
        {
            bool empty1 = range1 == null || !range1.Any(x => x);
            bool empty2 = range2 == null || !range2.Any(x => x);
            if (empty1 || empty2)
                return empty1 && empty2;

            return range1.SequenceEqual(range2);
        }
    }
}
