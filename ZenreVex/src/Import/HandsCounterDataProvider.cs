namespace ZenreVex.Import
{
    /// <summary>
    /// The hand counters of the HUD. ImportModule registers it; nothing calls it yet.
    /// </summary>
    public class HandsCounterDataProvider
    {
    }
}
