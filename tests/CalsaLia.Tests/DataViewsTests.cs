using System;
using System.Linq;
using System.Threading;
using Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Import;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    public class DataViewsTests
    {
        private static void WaitUntil(Func<bool> condition)
        {
            var deadline = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < deadline, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// On a fresh settings folder the reports window's view model builds with every report at
        /// all time; once a player is chosen, each cash and tournament report shows his hands when
        /// selected: one cash hand of 100 bb, and two tournament hands of 30 and 9 bb.
        /// </summary>
        [Fact]
        public void TheReportsOfAChosenPlayerShowHisHandsOnAFreshInstall()
        {
            using var dir = new TempDirectory();
            using var db = new TestDatabase();
            TestDatabase.ImportAndBuild("pacific_cash.txt", "pacific_tourney.txt");
            var tournaments = Workflow.Get<TournamentInfoRepository>();
            tournaments.StartLoading();
            Workflow.RegisterInstance(new PlayersRepository());
            Workflow.RegisterInstance(new ImportStateProvider());

            var reports = new ReportsWindowViewModel();
            Assert.True(reports.IsCashReportsSelected);
            var player = new NicknameRoom { Nickname = "Hero", Room = Rooms.Pacific };
            reports.PlayerDialog.SelectedObject = player;
            reports.OnPlayerSelected(player);
            WaitUntil(() => !reports.IsLoading && reports.SelectedReport.IsUpdated);

            var expected = new[] { ReportTypes.Positions, ReportTypes.PositionsFullRing, ReportTypes.Rooms, ReportTypes.Results, ReportTypes.FishCount, ReportTypes.StackSizes, ReportTypes.BbAmount };
            foreach (var (list, handsCount) in new[] { (reports.CashReports, 1), (reports.TournamentReports, 2) })
            {
                Assert.Equal(expected, list.Select(x => x.Type));
                reports.IsCashReportsSelected = list == reports.CashReports;
                foreach (var report in list.Cast<WinningsReportViewModel>())
                {
                    if (list == reports.CashReports) reports.SelectedCashReport = report; else reports.SelectedTournamentReport = report;
                    WaitUntil(() => report.IsUpdated);
                    Assert.Equal(handsCount, report.Rows.Sum(x => x.WinningsData.HandsCount));
                }
            }

            var cashStacks = (WinningsReportViewModel)reports.CashReports.Single(x => x.Type == ReportTypes.StackSizes);
            Assert.Equal(new[] { ("100-150 bb", 1) }, cashStacks.Rows.Select(x => (x.TitleText, x.WinningsData.HandsCount)));
            var tourneyStacks = (WinningsReportViewModel)reports.TournamentReports.Single(x => x.Type == ReportTypes.StackSizes);
            Assert.Equal(new[] { ("0-10 bb", 1), ("30-50 bb", 1) }, tourneyStacks.Rows.Select(x => (x.TitleText, x.WinningsData.HandsCount)));
        }

        /// <summary>
        /// The notes the notes window saves are what the HUD and the popup read for the notes icon,
        /// with the hands put in the note as a note group that the last hands mark.
        /// </summary>
        [Fact]
        public void TheNotesIconReadsThePlayersNotesAndTheHandsOfHisNote()
        {
            using var dir = new TempDirectory();
            new DataViewModule().Initialize();
            var player = new NicknameRoom { Nickname = "villain", Room = Rooms.Pacific };
            new PlayerNotesSaveLoad().SaveNotes(new PlayerNotes
            {
                Player = player,
                Notes = { "3-bets light" },
                NoteBoxData = new NoteBoxData { NotedHands = { new NotedHand { Hh = "a", HandId = 12 }, new NotedHand { Hh = "pasted" }, new NotedHand { Hh = "b", HandId = 40 } } }
            });

            var provider = Workflow.Get<PlayerNotesProvider>();
            var notes = provider.GetNotes(player);
            Assert.Equal(new[] { "3-bets light" }, notes.Notes);
            var group = Assert.Single(provider.GetNoteGroups(notes));
            Assert.Equal(new[] { 12, 40 }, group.HandIds);

            var stranger = provider.GetNotes(new NicknameRoom { Nickname = "stranger", Room = Rooms.Pacific });
            Assert.Null(stranger);
            Assert.Empty(provider.GetNoteGroups(stranger));
        }

        /// <summary>
        /// A fresh install offers a fish and a regular marker in the dialog; the one chosen is kept
        /// when the dialog closes and tells a regular from a fish.
        /// </summary>
        [Fact]
        public void AColourMarkerShippedWithTheSettingsIsChosenInTheDialogAndMakesThePlayerARegular()
        {
            using var dir = new TempDirectory();
            new DataViewModule().Initialize();
            var player = new NicknameRoom { Nickname = "grinder", Room = Rooms.Pacific };

            var dialog = new ColorMarkerDialogViewModel(player, null, Workflow.Get<IColorMarkersProvider>());
            Assert.Equal(new[] { (false, "Fish"), (true, "Reg") }, dialog.AvailableColorMarkers.Select(x => (x.IsReg, x.Description)));
            Assert.False(Workflow.Get<IRegHelper>().IsReg(player.Nickname, player.Room, null));
            dialog.ColorMarker = dialog.AvailableColorMarkers.Single(x => x.IsReg);
            dialog.OnParentWindowClosing();

            Assert.True(Workflow.Get<IRegHelper>().IsReg(player.Nickname, player.Room, null));
        }
    }
}
