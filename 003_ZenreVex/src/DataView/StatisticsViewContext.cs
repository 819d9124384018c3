namespace ZenreVex.DataView
{
    /// <summary>
    /// Where a statistics view is shown from, which the view takes into account.
    /// </summary>
    public class StatisticsViewContext
    {
        public bool IsOpenedFromPlayersList;
    }
}
