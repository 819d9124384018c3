/*
 * Checks the report filters' matching rules with no database or services. It covers date ranges
 * built from specific dates or preset flags, hand-data criteria (table size, showdown, stack in
 * big blinds, flop action) and tournament criteria (buy-in, bounty, room). It also checks that a
 * whole report filter survives a proto round trip. Each test builds its filters and records
 * directly and asserts on Hits, HitsAllHands, Intersects or Equals, so the tests share no state.
 */
using System;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Poker;
using Xunit;
using Range = ZenreVex.Common.Range;

namespace CalsaLia.Tests
{
    public class ReportFilterTests
    {
        [Fact]
        public void SpecificDatesEndingAtMidnightIncludeTheWholeLastDay()
        {
            // DateEnds is midnight at the start of March 5, yet the assertions below expect the
            // whole of that day to count, with March 6 at 00:00 as the first moment outside.
            var range = new ReportDateRange
            {
                IsSpecificDatesSelected = true,
                DateStarts = new DateTime(2026, 3, 1),
                DateEnds = new DateTime(2026, 3, 5)
            };

            Assert.True(range.Hits(new DateTime(2026, 3, 1)));
            // 23:59 on March 5 is later than DateEnds itself but is still inside the range.
            Assert.True(range.Hits(new DateTime(2026, 3, 5, 23, 59, 0)));
            Assert.False(range.Hits(new DateTime(2026, 3, 6)));
            Assert.False(range.Hits(new DateTime(2026, 2, 28, 23, 59, 0)));
            // A period that covers the whole range overlaps it.
            Assert.True(range.Intersects(new DateTime(2026, 2, 1), new DateTime(2026, 4, 1)));
        }

        [Fact]
        public void YesterdayEndsAtMidnightAndNoChosenPeriodHitsEveryDate()
        {
            var yesterday = new ReportDateRange { Yesterday = true };
            // Twelve hours before today's midnight falls inside yesterday. One minute after
            // today's midnight and one minute before yesterday's midnight both fall outside it.
            Assert.True(yesterday.Hits(DateTime.Today.AddHours(-12)));
            Assert.False(yesterday.Hits(DateTime.Today.AddMinutes(1)));
            Assert.False(yesterday.Hits(DateTime.Today.AddDays(-1).AddMinutes(-1)));
            // An earlier flag wins over a later one.
            Assert.True(new ReportDateRange { Today = true, Yesterday = true }.Hits(DateTime.Today.AddMinutes(1)));

            // With no flag and no specific dates set, even a date in 1999 passes.
            Assert.True(new ReportDateRange().Hits(new DateTime(1999, 1, 1)));
        }

        [Fact]
        public void HandDataFilterMatchesOnlyHandsInsideItsCriteria()
        {
            var sixMaxHand = new ReportHandData { IsTourney = true, TableSize = 6, InitialPlayersCount = 6, BBAmount = 20, InitialStackSize = 2000 };
            var headsUpShowdown = new ReportHandData { IsTourney = true, TableSize = 2, InitialPlayersCount = 2, BBAmount = 20, InitialStackSize = 2000, WentToSd = true };

            var open = new ReportHandDataFilter();
            // A filter with no criteria set reports that it hits all hands and matches any hand
            // given.
            Assert.True(open.HitsAllHands());
            Assert.True(open.Hits(sixMaxHand));

            // Range(2, 2) admits only two-handed tables, and both criteria must hold, so the
            // six-max hand fails on table size alone.
            var headsUp = new ReportHandDataFilter { TableSize = new Range(2, 2), WentToShowdown = true };
            Assert.False(headsUp.HitsAllHands());
            Assert.False(headsUp.Hits(sixMaxHand));
            Assert.True(headsUp.Hits(headsUpShowdown));

            // The stack range is in big blinds: 2000 chips at 20 a big blind is 100.
            Assert.False(new ReportHandDataFilter { InitialStacksize = new Range(0, 50) }.Hits(headsUpShowdown));

            // Only the heads-up hand gets a flop action row, so the six-max hand keeps its default
            // and misses the XC filter.
            headsUpShowdown.FlopActionRow = PostflopActionRows.XC;
            var checkCalls = new ReportHandDataFilter { ActionFilter = new ReportHandDataActionFilter { FlopActionRows = new[] { PostflopActionRows.XC } } };
            Assert.True(checkCalls.Hits(headsUpShowdown));
            Assert.False(checkCalls.Hits(sixMaxHand));
        }

        [Fact]
        public void SavedReportFilterComesBackEqualEvenWithZeroEnds()
        {
            // A zero-to-zero rebuys range still counts as a criterion. After the proto round trip
            // the filter must compare equal and must still not hit all hands, unlike a default
            // filter.
            var filter = new ReportFilter { RebuysRange = new Range(0, 0) };
            filter.ReportHandDataFilter.PlayersInHand = new Range(2, 3);
            filter.TournamentInfoFilter.HasBounty = true;

            var loaded = filter.CloneByProto();

            Assert.True(loaded.Equals(filter));
            Assert.False(loaded.HitsAllHands());
            Assert.True(new ReportFilter().CloneByProto().HitsAllHands());
        }

        [Fact]
        public void TournamentInfoFilterChecksBuyInBountyAndRoom()
        {
            var bounty = new TournamentInfo { BuyIn = 11, HasBounty = true, Room = Rooms.PokerStars, TableSize = 9, TotalPlayers = 180, InitialStacksizeInBb = 150 };
            // BuyIn is left at its default, which these assertions treat as an unknown buy-in.
            var unknownBuyIn = new TournamentInfo { HasBounty = false, Room = Rooms.PokerStars, TableSize = 6, TotalPlayers = 6, InitialStacksizeInBb = 75 };

            var open = new TournamentInfoFilter();
            Assert.True(open.HitsAllHands());
            Assert.True(open.Hits(bounty) && open.Hits(unknownBuyIn));

            var cheapBounties = new TournamentInfoFilter { BuyIn = new Range(0, 20), HasBounty = true };
            Assert.False(cheapBounties.HitsAllHands());
            Assert.True(cheapBounties.Hits(bounty));
            Assert.False(cheapBounties.Hits(unknownBuyIn));
            // The 11 buy-in lies above a range that ends at 10.
            Assert.False(new TournamentInfoFilter { BuyIn = new Range(0, 10) }.Hits(bounty));
            // A tournament without a known buy-in passes only while the buy-in range is open.
            Assert.True(new TournamentInfoFilter { TotalPlayers = new Range(2, 10) }.Hits(unknownBuyIn));
            Assert.False(new TournamentInfoFilter { BuyIn = new Range(5, 50) }.Hits(unknownBuyIn));
            // The bounty tournament is on PokerStars, so a PartyPoker room criterion rejects it.
            Assert.False(new TournamentInfoFilter { Room = Rooms.PartyPoker }.Hits(bounty));
        }
    }
}
