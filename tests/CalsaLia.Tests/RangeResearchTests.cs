using System;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Poker;
using ZenreVex.RangeResearch;
using Xunit;
using Range = ZenreVex.Common.Range;

namespace CalsaLia.Tests
{
    public class RangeResearchTests
    {
        /// <summary>
        /// Imports both test hands and builds their statistics: in the Pacific hand Bob raises,
        /// Hero calls from the big blind, Alice and Carol fold; in the WPN hand player3 raises,
        /// hero calls from the big blind and player1 folds.
        /// </summary>
        private static void ImportAndBuild() => TestDatabase.ImportAndBuild("pacific_cash.txt", "wpn_cash.txt");

        /// <summary>
        /// Uses the first configured game type, or 0 when there is none. A null room covers every
        /// room.
        /// </summary>
        private static RangeReport Report(int id, Range vpip, Range pfr, Rooms? room = null) => new RangeReport
        {
            Id = id,
            GameTypeOptionId = ConfigGameTypes.I.GameTypes.FirstOrDefault()?.Id ?? 0,
            Room = room,
            BaseStatsRange = new BaseStatsRange { VpipRange = vpip, PfrRange = pfr }
        };

        private static RangeReportResult Build(RangeReport report)
        {
            // The observer gets the total player count so that processed and loaded players can be
            // reported in the header.
            var observer = new RangeReportBuildObserver(Workflow.Get<PlayersRepository>().GetPlayersCount());
            var data = new RangeReportBuilder(observer).BuildReportAsync(report, CancellationToken.None).Result;
            var result = new RangeReportResult
            {
                Data = data,
                Header = new RangeReportResultHeader(report, data.PlayersFound, observer.PlayersProcessedWhileFinding, observer.LoadedPlayers)
            };
            // The result is saved so the test can read it back through the service.
            Workflow.Get<IRangeResearchDbService>().SaveReport(result);
            return result;
        }

        private static string[] Players(RangeReportResultData data) => data.Players.Select(x => x.Nickname).OrderBy(x => x, StringComparer.Ordinal).ToArray();

        [Fact]
        public void ARangeReportOverTheImportedHandsFindsThePlayersAndHandsOfEachRange()
        {
            using var db = new TestDatabase();
            ImportAndBuild();
            Workflow.RegisterInstance(new PlayersRepository());
            new RangeResearchModule().Init();

            // Ranges are percentages. With one hand per player every VPIP and PFR is 0 or 100, so
            // a split at 50 separates folders, callers and raisers.
            var folders = Build(Report(1, new Range(0, 50), Range.ZeroTo100));
            var raisers = Build(Report(2, new Range(50, 100), new Range(50, 100)));
            var callers = Build(Report(3, new Range(50, 100), new Range(0, 50)));
            var pacificCallers = Build(Report(4, new Range(50, 100), new Range(0, 50), Rooms.Pacific));

            Assert.Equal(new[] { "Alice", "Carol", "player1" }, Players(folders.Data));
            Assert.Equal(new[] { "Bob", "player3" }, Players(raisers.Data));
            // "Hero" and "hero" are different players from different rooms. An ordinal sort puts
            // the capital first.
            Assert.Equal(new[] { "Hero", "hero" }, Players(callers.Data));
            Assert.Equal(new[] { "Hero" }, Players(pacificCallers.Data));
            // Two hands, one for each caller.
            Assert.Equal(2, callers.Data.Data.Psd.GetGameTypeData(callers.Data.Data.GameTypeId).HandsCount);
            // All seven players of both hands are processed, four Pacific and three WPN.
            Assert.Equal(7, callers.Header.PlayersProcessed);

            // The saved result is read back with the players' statistics as they are now.
            var service = Workflow.Get<IRangeResearchDbService>();
            Assert.Equal(2, service.GetReportHeader(3).PlayersLoaded);
            var loaded = service.GetReportData(3, callers.Data.Data.GameTypeId, null);
            Assert.Equal(new[] { "Hero", "hero" }, Players(loaded));
            Assert.Equal(2, loaded.Data.Psd.ReportHandDatas.Count);

            service.DeleteReport(3);
            Assert.Null(service.GetReportHeader(3));
            // Once the report is deleted, both its header and its data read as null.
            Assert.Null(service.GetReportData(3, 0, null));
        }

        [Fact]
        public void BaseStatsRangesAreDefaultUntilOneIsNarrowedAndEachEditIsReported()
        {
            var changes = 0;
            var viewModel = new BaseStatsRangeViewModel(new BaseStatsRange());
            viewModel.Changed += _ => changes++;
            Assert.True(viewModel.IsDefault());

            viewModel.Hands.Left = 100;

            Assert.False(viewModel.IsDefault());
            Assert.Equal(1, changes);
            // Setting only the lower bound leaves the upper one open, giving 100 to infinity. The
            // one edit raises Changed once.
            Assert.Equal(new Range(100, double.PositiveInfinity), viewModel.GetModel().HandsRange);
        }
    }
}
