using System;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using ZenreVex.Database;
using ZenreVex.Import;
using Xunit;

namespace CalsaLia.Tests
{
    public class PlayersListTests
    {
        /// <summary>
        /// Imports both test hands and builds their statistics, as RangeResearchTests does: seven
        /// players with one cash hand each.
        /// </summary>
        private static void ImportAndBuild() => TestDatabase.ImportAndBuild("pacific_cash.txt", "wpn_cash.txt");

        /// <summary>
        /// The players list's data path without its WPF view (PlayersListViewModel.OnPlayersLoaded
        /// needs WindowsBase): DatabaseModule loads the players and announces PlayersLoaded, the
        /// list wraps them as ConvertToPlayerViewModel does, picks its mode, filters and searches.
        /// </summary>
        [Fact]
        public void ThePlayersListShowsTheImportedPlayersInCashModeAndASearchNarrowsIt()
        {
            using var db = new TestDatabase();
            ImportAndBuild();

            using var loaded = new ManualResetEventSlim();
            Action<object> onLoaded = _ => loaded.Set();
            Workflow.EventAggregator.GetEvent<PlayersLoaded>().Subscribe(onLoaded);
            try
            {
                new DatabaseModule().Initialize();
                Assert.True(loaded.Wait(TimeSpan.FromSeconds(30)));
            }
            finally
            {
                Workflow.EventAggregator.GetEvent<PlayersLoaded>().Unsubscribe(onLoaded);
            }

            var repository = Workflow.Get<PlayersRepository>();
            var stats = Workflow.Get<PlayersBaseStatsRepository>();
            Assert.True(repository.IsLoaded && stats.IsLoaded);
            Assert.Equal(7, repository.GetPlayersCount());
            Assert.True(repository.CashHandsMoreThanTournaments);

            var players = repository.GetAllPlayers().Select(x => new PlayerInListViewModel(x, stats.Get(x.Player.Nickname, x.Player.Room), false)).ToList();
            Assert.Equal(new[] { "Alice", "Bob", "Carol", "Hero", "hero", "player1", "player3" }, players.Select(x => x.Nickname).OrderBy(x => x, StringComparer.Ordinal));
            Assert.All(players, x => Assert.Equal((1, 0), (x.HandsCash, x.HandsTournaments)));

            // Cash mode keeps players with a cash hand; tournament mode with a hand minimum keeps none.
            Assert.All(players, x => Assert.True(x.HitsFilter(new PlayersCashFilter { MinHands = 1 })));
            Assert.DoesNotContain(players, x => x.HitsFilter(new PlayersTournametnsFilter { MinHands = 1 }));
            // The base stats the import wrote: only the raisers and the callers in the big blind put money in.
            Assert.Equal(new[] { "Bob", "Hero", "hero", "player3" },
                players.Where(x => x.HitsFilter(new PlayersCashFilter { MinVpip = 50 })).Select(x => x.Nickname).OrderBy(x => x, StringComparer.Ordinal));

            var found = SearchHelper.SearchByContain("HER", repository.GetAllPlayers(), x => x.Player.Nickname, int.MaxValue);
            Assert.Equal(new[] { "Hero", "hero" }, found.Select(x => x.Player.Nickname).OrderBy(x => x, StringComparer.Ordinal));
        }
    }
}
