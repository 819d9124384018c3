using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The win graph of a player's tournaments: the net won after each tournament in the order
    /// they started, in the given currency, and the summary of them all. Tournaments whose info is
    /// not stored are left out.
    /// </summary>
    public class TournamentsWinGraphReportViewModel : ObservableObject, IRequireLoad
    {
        private readonly List<PlayerTournamentSummary> _summaries;
        private readonly Currencies _currency;

        public TournamentsWinGraphReportViewModel(List<PlayerTournamentSummary> summaries, Currencies currency)
        {
            _summaries = summaries;
            _currency = currency;
        }

        /// <summary>
        /// The net won so far after each tournament.
        /// </summary>
        public List<double> NetWonGraph { get; private set; } = new List<double>();

        public WinGraphSummary Summary { get; private set; }

        public void Load()
        {
            var repository = Workflow.Get<TournamentInfoRepository>();
            var winData = new TournamentsWinData();
            var graph = new List<double>();
            var timePlayed = TimeSpan.Zero;
            foreach (var summary in _summaries.OrderBy(x => x.DateStart))
            {
                var info = repository.GetTournamentInfo(summary.TournamentId);
                if (info == null) continue;

                winData.Add(summary, info, _currency);
                graph.Add(winData.NetWon);
                timePlayed += summary.Duration;
            }

            NetWonGraph = graph;
            Summary = new WinGraphSummary
            {
                TournamentsCount = winData.CompletedTournamentsCount,
                NetWon = winData.NetWon,
                RoiInPercents = winData.RoiInPercents,
                TimePlayed = timePlayed
            };
            RaisePropertyChanged(nameof(NetWonGraph));
            RaisePropertyChanged(nameof(Summary));
        }
    }
}
