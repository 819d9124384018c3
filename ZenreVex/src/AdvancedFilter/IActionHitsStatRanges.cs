namespace ZenreVex.AdvancedFilter
{
    /// <summary>
    /// Decides the stat ranges that filter actions ask of the acting players. The HUD's hand
    /// analyzer checks them as the statistics build does, in BuildStatsDataHelper.
    /// </summary>
    public interface IActionHitsStatRanges
    {
    }
}
