/*
 * Maps each ReportTypes value to display strings taken from the Properties.Poker resources:
 * GetName gives the title of a report group and GetFirstColumnHeader gives the header of the
 * table's first column. Each is a plain switch, and any value without a case falls through to a
 * NotImplementedException, so the two methods must be extended separately when a report type is
 * added. They do not depend on each other; ReportViewModel uses GetName to fill its Name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;
using ZenreVex.Config;
using CurrencyExtensions=ZenreVex.Common.CurrencyExtensions;

namespace ZenreVex.DataView
{
    public static class ReportTypesExtensions
    {
        /// <summary>
        /// Return name for report group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetName(this ReportTypes reportType)
        {
            // Results and TournamentsResults both return the same Results string, so the cash and
            // tournament result groups share a title and differ only by their enum value.
            switch (reportType)
            {
                case ReportTypes.Positions:
                    return Properties.Poker.Positions;

                case ReportTypes.PositionsFullRing:
                    return Properties.Poker.PositionsFullRing;

                case ReportTypes.MultiTable:
                    return Properties.Poker.NumberOfTables;

                case ReportTypes.Rooms:
                    return Properties.Poker.Rooms;

                case ReportTypes.Results:
                    return Properties.Poker.Results;

                case ReportTypes.FishCount:
                    return Properties.Poker.NumberOfFishes;

                case ReportTypes.StackSizes:
                    return Properties.Poker.Stacksizes;

                case ReportTypes.Graphs:
                    return Properties.Poker.Graphs;

                case ReportTypes.BbAmount:
                    return Properties.Poker.BigBlindSize;

                case ReportTypes.BuyIns:
                    return Properties.Poker.BuyIns;

                case ReportTypes.LastTournaments:
                    return Properties.Poker.LastTournaments;

                case ReportTypes.TournamentsResults:
                    return Properties.Poker.Results;
            }
            // Reached by any value without a case above, including integers cast to ReportTypes
            // that match no member.
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFirstColumnHeader(this ReportTypes reportType)
        {
            // Positions and PositionsFullRing fall through to one shared Position header, although
            // GetName gives them different titles.
            switch (reportType)
            {
                case ReportTypes.Positions:
                case ReportTypes.PositionsFullRing:
                    return Properties.Poker.Position;
                case ReportTypes.Rooms:
                    return Properties.Poker.Room;
                case ReportTypes.MultiTable:
                    return Properties.Poker.NumberOfTables;
                case ReportTypes.Results:
                    return Properties.Poker.GameType;
                case ReportTypes.FishCount:
                    return Properties.Poker.NumberOfFishes;
                case ReportTypes.StackSizes:
                    return Properties.Poker.Stacksize;
                case ReportTypes.BbAmount:
                    return Properties.Poker.BigBlindSize;
                case ReportTypes.BuyIns:
                    return Properties.Poker.BuyIn;
                case ReportTypes.TournamentsResults:
                    return Properties.Poker.TournamentType;
            }
            // Graphs and LastTournaments have no case here, so asking for their first column
            // header throws, even though GetName handles both.
            throw new NotImplementedException();
        }
    }
}
