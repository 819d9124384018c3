using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    public class HandListTests
    {
        /// <summary>
        /// Hand histories are read from the Data folder beside the test assembly.
        /// </summary>
        private static Hand Load(string name) => Hand.FromHandHistory(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name)));

        /// <summary>
        /// Sorts a copy of the rows with the sorter in the given direction and returns their hero
        /// names in the resulting order.
        /// </summary>
        private static string[] Sorted(ICustomSorter sorter, ListSortDirection direction, params HandInTabsData[] rows)
        {
            sorter.SortDirection = direction;
            var list = new ArrayList(rows);
            list.Sort(sorter);
            return list.Cast<HandInTabsData>().Select(x => x.Heroname).ToArray();
        }

        [Fact]
        public void HandRowsSortByNetWonAndByResultCorrectedByAllInEquityDescendingGivingLowestFirst()
        {
            var hand = Load("pacific_cash.txt");
            // For these sorters, Descending puts the lowest result first. Carol's all-in EV
            // difference of 5 moves her from second to last in the corrected order.
            hand.GetPlayer("Carol").AllInEvDiff = 5;
            var rows = new[] { "Hero", "Bob", "Carol" }.Select(x => new HandInTabsData(hand, x)).ToArray();

            Assert.Equal(new[] { "Bob", "Carol", "Hero" }, Sorted(new HandsInTabNetWonSorter(), ListSortDirection.Descending, rows));
            Assert.Equal(new[] { "Hero", "Carol", "Bob" }, Sorted(new HandsInTabNetWonSorter(), ListSortDirection.Ascending, rows));
            Assert.Equal(new[] { "Bob", "Hero", "Carol" }, Sorted(new HandsInTabEvNetWonSorter(), ListSortDirection.Descending, rows));
        }

        [Fact]
        public void HandRowsSortByDatePlayed()
        {
            var older = Load("pacific_cash.txt");
            older.DatePlayed = older.DatePlayed.AddDays(-1);
            var rows = new[] { new HandInTabsData(Load("pacific_cash.txt"), "Hero"), new HandInTabsData(older, "Bob") };

            // As with net won, Descending puts the older hand, Bob's, first.
            Assert.Equal(new[] { "Bob", "Hero" }, Sorted(new HandsInTabDatePlayerSorter(), ListSortDirection.Descending, rows));
            Assert.Equal(new[] { "Hero", "Bob" }, Sorted(new HandsInTabDatePlayerSorter(), ListSortDirection.Ascending, rows));
        }

        [Fact]
        public void ShowdownsOnlyKeepsTheHandsWhereThePlayersCardsAreKnown()
        {
            using var db = new TestDatabase();
            TestDatabase.ImportAndBuild("pacific_cash.txt");

            var provider = new LastHandsProvider();
            var bob = "Bob".ToNicknameRoom(Rooms.Pacific);
            var hero = "Hero".ToNicknameRoom(Rooms.Pacific);

            // Bob has a last hand, but his cards are not known in it, so the known-cards query
            // returns nothing for him.
            Assert.Single(provider.GetLastHands(bob, 10));
            Assert.Empty(provider.GetLastHandsKnownCards(bob, 10));
            Assert.Equal("Hero", provider.GetLastHandsKnownCards(hero, 10).Single().GetPlayer("Hero").Nickname);
        }
    }
}
