using System.IO;
using System.Linq;
using ZenreVex.ParseAndProcess;
using StringReader = ZenreVex.ParseAndProcess.Parsers.StringReader;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    public class ParsingTests
    {
        /// <summary>
        /// Hand histories are read from the Data folder beside the test assembly.
        /// </summary>
        private static Hand Load(string name) => Hand.FromHandHistory(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", name)));

        [Fact]
        public void PacificHandComesOutWithPlayersActionsAndResults()
        {
            var hand = Load("pacific_cash.txt");

            Assert.Equal(Rooms.Pacific, hand.Room);
            Assert.Equal(1234567890, hand.GameNumber);
            Assert.Equal(new System.DateTime(2026, 12, 14, 18, 30, 5), hand.DatePlayed);
            Assert.Equal(("Oslo", 6, Currencies.Dollar, 0.05, 0.10), (hand.TableName, hand.TableSize, hand.Currency, hand.SBAmount, hand.BBAmount));
            Assert.Equal(new[] { "Alice", "Bob", "Carol", "Hero" }, hand.Players.Select(x => x.Nickname));
            Assert.Equal(new[] { Positions.CO, Positions.BTN, Positions.SB, Positions.BB }, hand.Players.Select(x => x.Position));
            Assert.Equal("Hero", hand.HeroPlayer.Nickname);
            Assert.Equal(13, hand.HeroPlayer.PocketCards.GetPreflopCellNmb());
            Assert.Equal("2h7dKc9s", string.Concat(hand.BoardCards));

            var flop = hand.GetStreetData(Streets.Flop).Actions;
            Assert.Equal(new[] { ActionTypes.Check, ActionTypes.Bet, ActionTypes.Raise, ActionTypes.Call }, flop.Select(x => x.Type));
            var raise = flop[2];
            // ApproxComparer is used because the amounts are sums of doubles, which rarely match a
            // literal exactly.
            Assert.Equal((1.20, 0.40, 1.05, 9.70, 3.0), (raise.Amount, raise.AmountToCall, raise.PotBeforeAction, raise.EffStacksize, raise.AmountToPrevAction), new ApproxComparer());
            Assert.Same(flop[1], raise.PreviousNonFoldAction);

            var hero = hand.GetPlayer("Hero");
            var bob = hand.GetPlayer("Bob");
            // Hero's turn bet of 2 was not called, so it comes back to him.
            Assert.Equal(1.45, hero.AmountWonInHand, 6);
            // Bob's whole loss equals what he lost to Hero.
            Assert.Equal(-1.50, bob.AmountWonInHand, 6);
            Assert.Equal(-1.50, bob.AmountWonFromHero, 6);
            Assert.True(hero.IsWinner);
            Assert.False(hero.WentToSd);
            Assert.Equal((PreflopActionRows.C, PostflopActionRows.XR, PostflopActionRows.B), (hero.PreflopActionRow, hero.FlopActionRow, hero.TurnActionRow));
            Assert.Equal(PreflopActionFacing.OneRaise, hero.PreflopActionFacing);
            Assert.Equal(Positions.BTN, hand.PositionOfFirstRaiser);
            Assert.True(bob.IsInPositionFlop);
            Assert.True(hero.IsOutOfPositionFlop);
        }

        [Fact]
        public void WpnHandComesOutWithShowdownAndRake()
        {
            var hand = Load("wpn_cash.txt");

            Assert.Equal(Rooms.WinningPokerNetwork, hand.Room);
            Assert.Equal(396049478, hand.GameNumber);
            Assert.Equal(("Tulsa", 0.02, 0.02), (hand.TableName, hand.BBAmount, hand.Rake));
            Assert.Equal(new[] { Positions.SB, Positions.BB, Positions.BTN }, hand.Players.Select(x => x.Position));
            Assert.Equal("AhKd", hand.HeroPlayer.PocketCards.ToString());
            Assert.Equal("Qd8d", hand.GetPlayer("player3").PocketCards.ToString());
            Assert.Equal(0.23, hand.HeroPlayer.AmountWonInHand, 6);
            Assert.Equal(-0.24, hand.GetPlayer("player3").AmountWonInHand, 6);
            Assert.True(hand.HeroPlayer.WentToSd && hand.GetPlayer("player3").WentToSd);
            Assert.False(hand.GetPlayer("player1").WentToSd);
            Assert.Equal(PostflopActionRows.XC, hand.HeroPlayer.FlopActionRow);
        }

        [Fact]
        public void TextOfNoKnownRoomGivesNoHand()
        {
            Assert.Null(Hand.FromHandHistory("PokerStars Hand #1: Hold'em No Limit ($0.01/$0.02)\nSeat 1: a ($2 in chips)"));
            // The WPN text read as a Pacific hand gives null, so a wrong room yields no hand
            // rather than a misread one.
            Assert.Null(Hand.FromHandHistory(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", "wpn_cash.txt")), room: Rooms.Pacific));
        }

        [Fact]
        public void HeadsUpButtonIsTheSmallBlindAndUncalledBlindComesBack()
        {
            var hand = Hand.FromHandHistory(string.Join("\n",
                "Game started at: 2026/1/5 9:07:33",
                "Game ID: 1 0.50/1 (PRR) Duo (Hold'em)",
                "Seat 2 is the button",
                "Seat 1: bb (100).",
                "Seat 2: sb (100).",
                "Player sb has small blind (0.50)",
                "Player bb has big blind (1)",
                "Player sb folds",
                "------ Summary ------",
                "*Player bb does not show cards.Bets: 0.50. Collects: 1. Wins: 0.50."));

            // Heads-up, the button in seat 2 posts the small blind, so that seat gets SB and not
            // BTN.
            Assert.Equal(Positions.SB, hand.GetPlayer("sb").Position);
            Assert.Equal(Positions.BB, hand.GetPlayer("bb").Position);
            Assert.Equal(new System.DateTime(2026, 1, 5, 9, 7, 33), hand.DatePlayed);
            // The big blind's uncalled half comes back besides what he collected.
            Assert.Equal(0.5, hand.GetPlayer("bb").AmountWonInHand, 6);
            // The big blind wins 0.50 and the small blind loses the 0.50 he posted.
            Assert.Equal(-0.5, hand.GetPlayer("sb").AmountWonInHand, 6);
        }

        [Fact]
        public void PartialHandIsProcessedUpToTheGivenActionWithoutResults()
        {
            var full = Load("pacific_cash.txt");

            // Action 4 counts the preflop actions too: it is the hero's check on the flop.
            var partial = HandHelper.GetPartialHandProcessed(full, 4, Streets.Flop);

            // Four preflop actions and the hero's check make five, so the action index counts from
            // zero.
            Assert.Equal(5, partial.GetAllActions().Count());
            Assert.Null(partial.GetStreetData(Streets.Turn));
            Assert.Equal(PostflopActionRows.X, partial.GetPlayer("Hero").FlopActionRow);
            // A partial hand is not paid out, so winnings stay 0.
            Assert.Equal(0, partial.GetPlayer("Hero").AmountWonInHand);
        }

        [Fact]
        public void StringReaderReadsAmountsAsHandHistoriesWriteThem()
        {
            // Brackets, parentheses and the currency sign are skipped. The comma groups thousands
            // in "1,250" but is the decimal point in "2,5".
            Assert.Equal(1250, new StringReader("[$1,250]").ReadDouble());
            Assert.Equal(0.05, new StringReader("$0.05").ReadDouble(), 6);
            Assert.Equal(2.5, new StringReader("(2,5)").ReadDouble(), 6);
            Assert.Equal(12.05, new StringReader("12.05").ReadDouble(), 6);
            Assert.Equal(1.005, new StringReader("1.005").ReadDouble(), 6);
            Assert.Equal(1, new StringReader("(1.0)").ReadDouble(), 6);
        }
    }

    /// <summary>
    /// Compares five-tuples of doubles item by item within 1e-6.
    /// </summary>
    internal class ApproxComparer : System.Collections.Generic.IEqualityComparer<(double, double, double, double, double)>
    {
        public bool Equals((double, double, double, double, double) a, (double, double, double, double, double) b) =>
            new[] { a.Item1 - b.Item1, a.Item2 - b.Item2, a.Item3 - b.Item3, a.Item4 - b.Item4, a.Item5 - b.Item5 }.All(x => System.Math.Abs(x) < 1e-6);

        /// <summary>
        /// The hash is constant so that tuples that are nearly equal still hash alike, as Equals
        /// requires.
        /// </summary>
        public int GetHashCode((double, double, double, double, double) obj) => 0;
    }
}
