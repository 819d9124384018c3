namespace ZenreVex.DataView
{
    /// <summary>
    /// The kinds of per-player data that a PlayerDataEventAggregator passes on.
    /// </summary>
    public enum DataSetType
    {
        /// <summary>
        /// What a player did so far in the current hand, which decides the stats shown.
        /// </summary>
        DisplayData
    }
}
