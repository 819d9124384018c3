/*
 * Groups a set of tournament ids with their winnings, placement and currency data, and looks up
 * the player's per-hand report entries for those tournaments.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class TournamentWinningsRow
    {
        public object Title { get; set; }
        public List<int> TounamentsIds { get; set; }

        public TournamentsWinData WinningsData { get; set; }
        
        public TournamentsPlacesData PlacesData { get; set; }

        public Currencies Currency { get; set; }

        /// <summary>
        /// Takes the hand ids of the entries GetReportHandDatas yields and filters them with
        /// NotEqual(0).
        /// </summary>
        public IEnumerable<int> GetHandsIds(PlayerReportData playerReportData) =>
            GetReportHandDatas(playerReportData).Select(x => x.HandId).NotEqual(0);
        
        /// <summary>
        /// Lazily yields the TourneysDatas entries whose TournamentId matches each id in
        /// TounamentsIds, in id order. A null report yields nothing, and a repeated id yields its
        /// entries again.
        /// </summary>
        public IEnumerable<ReportHandData> GetReportHandDatas(PlayerReportData playerReportData)
        {
            if (playerReportData == null) yield break;
            foreach (var tounamentsId in TounamentsIds)
            foreach (var reportHandData in playerReportData.TourneysDatas.Where(x => x.TournamentId == tounamentsId))
                yield return reportHandData;
        }
    }
}
