namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// The name BaseStatsRangeViewModel imports as Range. Inside ZenreVex.Common its Range means
    /// ZenreVex.Common.Range, which holds the ranges and their shared default instances, so
    /// nothing is used of this class.
    /// </summary>
    public static class Range
    {
    }
}
