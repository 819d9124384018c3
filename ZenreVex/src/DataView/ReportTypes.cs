namespace ZenreVex.DataView
{
    /// <summary>
    /// The kinds of player report.
    /// </summary>
    public enum ReportTypes
    {
        Positions,
        PositionsFullRing,
        MultiTable,
        Rooms,
        Results,
        FishCount,
        StackSizes,
        Graphs,
        BbAmount,
        BuyIns,
        LastTournaments,
        TournamentsResults
    }
}
