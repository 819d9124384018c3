using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common;
using Common.ObjectCopier;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Packages;
using ZenreVex.Poker;
using ZenreVex.RangeResearch;
using Xunit;

namespace CalsaLia.Tests
{
    public class EntityIdsAndBuildTests
    {
        /// <summary>
        /// The repository of T in the working directory and its factory, as ModelModule registers
        /// them.
        /// </summary>
        private static Repository<T> Register<T>() where T : MultiEntity, new()
        {
            var repository = new Repository<T>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<T>(), PathsProvider.GetExtension<T>(), PathsProvider.BinDirectory);
            Workflow.RegisterInstance(repository);
            Workflow.RegisterInstance<Factory<T>>(new FactoryWithDialogs<T>(new ObjectCopierProto(), false));
            return repository;
        }

        // The main window's filter editor and range research commands, and a HUD-editor cell's
        // new badge and expression stat, each ask the factory for a new entity.
        [Fact]
        public void NewFiltersRangeReportsBadgesAndExpressionStatsGetNewIds()
        {
            using var dir = new TempDirectory();
            var filters = Register<Filter>();
            Register<RangeReport>();
            Register<Badge>();
            Register<ExpressionStat>();

            int[] ids =
            {
                Workflow.Get<Factory<Filter>>().CreateObject().Id,
                Workflow.Get<Factory<Filter>>().CreateObject().Id,
                Workflow.Get<Factory<RangeReport>>().CreateObject(new RangeReport { Name = "Range research" }).Id,
                Workflow.Get<Factory<Badge>>().CreateObject().Id,
                Workflow.Get<Factory<ExpressionStat>>().CreateObject().Id,
            };

            Assert.DoesNotContain(0, ids);
            Assert.Equal(ids.Length, ids.Distinct().Count());
            Assert.Equal(2, filters.Load().ListObjects.Count);
        }

        // A fresh install with the game types it ships: the new report gets the first game type,
        // as RangeReportViewModel.SetModel chooses it, and the built hands it needs.
        [Fact]
        public void ARangeReportBuildsOnAFreshInstall()
        {
            using var dir = new TempDirectory();
            using var db = new TestDatabase();
            var gameTypes = ConfigGameTypes.I.GameTypes;
            ConfigGameTypes.I.GameTypes = new List<GameTypeOption>
            {
                new GameTypeOption { Id = 1, GameType = new GameType { IsCash = true } },
                new GameTypeOption { Id = 2, GameType = new GameType { IsTourney = true } },
            };
            try
            {
                TestDatabase.ImportAndBuild("pacific_cash.txt", "wpn_cash.txt");
                Workflow.RegisterInstance(new PlayersRepository());
                new RangeResearchModule().Init();
                Register<RangeReport>();
                var report = Workflow.Get<Factory<RangeReport>>().CreateObject(new RangeReport { Name = "Range research" });
                report.GameTypeOptionId = ConfigGameTypes.I.GameTypes.First().Id;

                var data = new RangeReportBuilder(new RangeReportBuildObserver(Workflow.Get<PlayersRepository>().PlayersCount))
                    .BuildReportAsync(report, CancellationToken.None).Result;

                Assert.True(DatabaseService.GetBuiltHandsCount() > 0);
                Assert.Equal(7, data.Players.Count);
            }
            finally
            {
                ConfigGameTypes.I.GameTypes = gameTypes;
            }
        }

        // The stat-package builders: an expression stat started empty, and a cell found by the
        // text the editor put in it, beside the stat it put in the next.
        [Fact]
        public void AnExpressionIsBuiltFromNothingAndTheCursorFindsACellByItsText()
        {
            var stat = new ExpressionBuilder().Cases(5).Divide.Opps(5).MultiplyBy100.BuildStat("VPIP");
            var table = new StatsTable
            {
                Cells = { new StatsTableCell(0, 0, new TextCellContent("VPIP")), new StatsTableCell(1, 0, new StatCellContent<Filter>(new Filter { Id = 5 })) },
                ColumnCount = 2,
                RowCount = 1,
            };

            var cursor = new StatsTableCursor { Table = table }.To("vpip").Right();

            Assert.Equal("Cases(5) / Opps(5) *  100", stat.Expression.Value);
            Assert.Equal(new[] { 5, 5 }, stat.Expression.FiltersIds);
            Assert.NotEqual(0, stat.Id);
            Assert.Equal((1, 5), (cursor.X, cursor.Cell.ContentFilterId));
        }

        // Three hands a room on two rooms, none of whose heroes is known yet: every worker meets a
        // new hero name at once.
        [Fact]
        public void TheBuiltHandsCounterCountsEveryHandOfAParallelBuildWithHeroesOnTwoRooms()
        {
            using var dir = new TempDirectory();
            using var db = new TestDatabase();
            ConfigHeronames.I.Heronames.Clear();

            TestDatabase.ImportAndBuild("heroes_pacific.txt", "heroes_wpn.txt");

            Assert.Equal(6, DatabaseService.GetBuiltHandsCount());
            Assert.Equal(new Dictionary<Rooms, string> { { Rooms.Pacific, "Hero" }, { Rooms.WinningPokerNetwork, "hero" } }, new ConfigHeronames().Load().Heronames);
        }
    }
}
