namespace ZenreVex.AdvancedFilter
{
    /// <summary>
    /// Decides the stat ranges that filter actions ask of the acting players. No stat range is
    /// checked yet: a filter action that asks for one matches no action, as in the statistics
    /// build.
    /// </summary>
    public interface IActionHitsStatRanges
    {
    }
}
