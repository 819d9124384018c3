using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// Builds a range report: looks at every player with statistics and takes those of the
    /// report's room and game type whose base stats fall in its ranges, who carry its colour
    /// marker, are regulars or fish as it asks, and whose stats make its expression true. Their
    /// statistics are added up into the result.
    /// </summary>
    public class RangeReportBuilder
    {
        private readonly RangeReportBuildObserver _observer;

        public RangeReportBuilder(RangeReportBuildObserver observer)
        {
            _observer = observer;
        }

        /// <summary>
        /// Runs on a pool thread. A cancelled build returns the players found until then.
        /// </summary>
        public Task<RangeReportResultData> BuildReportAsync(RangeReport report, CancellationToken token)
        {
            return Task.Run(() => BuildReport(report, token));
        }

        private RangeReportResultData BuildReport(RangeReport report, CancellationToken token)
        {
            _observer.OnPreviewStarted();
            _observer.CurrentOperationDescription = Properties.RangeResearch.FindingPlayers;
            _observer.OnOperationChanged();
            _observer.OnStarted();

            var playersRepository = Workflow.GetOrThrow<PlayersRepository>();
            if (!playersRepository.IsLoaded)
                playersRepository.Load();
            var psdCache = Workflow.GetOrThrow<PsdCache>();
            var gameTypeOption = ConfigGameTypes.I.GetGameType(report.GameTypeOptionId);
            var checksRegs = report.IsReg != report.IsFish;

            var result = new RangeReportResultData();
            PlayersStatisticsData total = new PlayersStatisticsData();
            foreach (var player in playersRepository.GetAllPlayers().Select(x => x.Player).ToList())
            {
                if (token.IsCancellationRequested)
                    break;
                _observer.OnPlayerProcessed();

                if (report.Room != null && report.Room != player.Room)
                    continue;
                var psd = psdCache.GetPsd(player);
                if (psd?.GetGameTypeData(report.GameTypeOptionId) == null)
                    continue;
                // A copy is added up, so the player's own statistics, which may be cached, stay
                // as they are.
                lock (psd)
                    psd = ProtoHelper.Deserialize<PlayersStatisticsData>(ProtoHelper.SerializeToBytes(psd));

                if (!HitsBaseStats(report.BaseStatsRange, psd))
                    continue;
                if (report.ColorMarkerId != Guid.Empty && Workflow.Get<IColorMarkersProvider>()?.GetMarker(player)?.Id != report.ColorMarkerId)
                    continue;
                if (checksRegs && RegHelperProvider.Current.IsReg(player.Nickname, player.Room, gameTypeOption) != report.IsReg)
                    continue;
                if (!string.IsNullOrWhiteSpace(report.Expression?.Value)
                    && !(ExpressionHelper.TryEvaluate(report.Expression, psd.GetGameTypeStatData(report.GameTypeOptionId)) is true))
                    continue;

                result.Players.Add(player);
                total.AddData(psd);
                _observer.OnPlayerLoaded();
            }

            result.Data = total.GetGameTypeStatData(report.GameTypeOptionId);
            return result;
        }

        /// <summary>
        /// Base stats over all the player's built hands, counted as PlayerBaseStats.AddPreflop does.
        /// </summary>
        private static bool HitsBaseStats(BaseStatsRange range, PlayersStatisticsData psd)
        {
            var stats = new PlayerBaseStats();
            foreach (var hand in psd.ReportHandDatas)
                stats.AddPreflop(hand.PreflopActionRow, hand.PreflopActionFacing);

            return range.Contains(stats.Vpip, stats.Pfr, stats.Limp, psd.TotalHandsCount);
        }
    }
}
