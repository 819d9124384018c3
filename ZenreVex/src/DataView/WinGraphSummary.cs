using System;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The totals under a tournament win graph: tournaments, net won, ROI and time played.
    /// </summary>
    public class WinGraphSummary
    {
        public int TournamentsCount { get; set; }

        public double NetWon { get; set; }

        public double RoiInPercents { get; set; }

        public TimeSpan TimePlayed { get; set; }
    }
}
