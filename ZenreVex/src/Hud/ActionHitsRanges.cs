using ZenreVex.AdvancedFilter;

namespace ZenreVex.Hud
{
    /// <summary>
    /// The stat ranges of filter actions as the HUD checks them.
    /// </summary>
    public class ActionHitsRanges : IActionHitsStatRanges
    {
    }
}
