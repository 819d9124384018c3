namespace ZenreVex.Common
{
    public static class IntervalExtensions
    {
        /// <summary>
        /// Both ends are inclusive: IsInRange(5, 1, 5) is true, and with from &gt; to no value is.
        /// </summary>
        public static bool IsInRange(int value, int from, int to)
        {
            return value >= from && value <= to;
        }
    }
}
