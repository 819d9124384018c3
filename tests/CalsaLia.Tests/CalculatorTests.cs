using System;
using System.IO;
using System.Linq;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Packages;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Xunit;
using Range = ZenreVex.Common.Range;

namespace CalsaLia.Tests
{
    public class CalculatorTests
    {
        private static Hand PacificHand() => Hand.FromHandHistory(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", "pacific_cash.txt")));

        [Fact]
        public void FlopMaskDescribesRanksPairingSuitsAndConnection()
        {
            // 2h7dKc has a king high card, no pair, three suits and no two connected cards.
            Assert.Equal(FlopBoard.HighCardK | FlopBoard.SecondCard72 | FlopBoard.ThirdCard72 | FlopBoard.AllThreeCardsOfDifferrentSuit,
                BoardToMaskConverter.GetFlopMask(new Board("2h7dKc".GetCards())));

            // 9h9d8h is paired, has two hearts, and 9 and 8 are connected.
            var paired = BoardToMaskConverter.GetFlopMask(new Board("9h9d8h".GetCards()));
            Assert.True(paired.HasFlag(FlopBoard.BoardPairedAboveThirdCard));
            Assert.True(paired.HasFlag(FlopBoard.ExactlyTwoCardsOfOneSuit));
            Assert.True(paired.HasFlag(FlopBoard.AnyTwoCardsAreConnected));
            // A board of two cards gives an empty mask, not an error.
            Assert.Equal((FlopBoard)0, BoardToMaskConverter.GetFlopMask(new Board("9h9d".GetCards())));
        }

        [Fact]
        public void DrawsAreFoundOnTheFlop()
        {
            // Ah5h on Kh7h2c makes four hearts with the ace the highest, and no four cards toward
            // a straight.
            var flushDraw = new DrawEvaluate_Holdem("Ah5h".GetCards(), "Kh7h2c".GetCards()).Evaluate();
            Assert.True(flushDraw.FlushDraw && flushDraw.AhighInFDro);
            Assert.False(flushDraw.StraightDraw);

            // 6-7-8-9 is open at both ends, filled by a five or a ten.
            Assert.True(new DrawEvaluate_Holdem("8s9s".GetCards(), "6d7cKh".GetCards()).Evaluate().StraightDraw);
            // 5-7-8-9 is filled only by a six.
            var gutshot = new DrawEvaluate_Holdem("8s9s".GetCards(), "5d7cKh".GetCards()).Evaluate();
            Assert.True(gutshot.Gutshot);
            Assert.False(gutshot.StraightDraw);
        }

        // KQ on AJ9 and A9 on KQJ run J-Q-K-A and 9-J-Q-K, both filled only by a ten, and A2 on
        // 34K is filled only by a five: gutshots, not straight draws.
        [Fact]
        public void GutshotsToBroadwayAndTheWheelNeedingOneRankAreNotStraightDraws()
        {
            foreach (var (hand, board) in new[] { ("KcQd", "AhJs9c"), ("Ac9d", "KhQsJc"), ("As2d", "3h4cKs") })
            {
                var draw = new DrawEvaluate_Holdem(hand.GetCards(), board.GetCards()).Evaluate();
                Assert.True(draw.Gutshot, hand + board);
                Assert.False(draw.StraightDraw, hand + board);
            }
        }

        [Fact]
        public void HandStrengthFilterMatchesThePlayersMadeHand()
        {
            var analyzer = new HandAnylizerHs(PacificHand());
            // The expression is just the one cell, so the result depends only on that cell's mask.
            HandStrengthProxy Proxy(HandValues values) => new HandStrengthProxy
            {
                Exression = "c1",
                Cells = { ["c1"] = new HandStrengthCardCell { FlopHandValueMask = values } }
            };

            Assert.True(analyzer.HitsCase(Proxy(HandValues.TopPair), "Hero"));
            Assert.False(analyzer.HitsCase(Proxy(HandValues.Air), "Hero"));
            // Expressions use True and False with C-style operators and brackets.
            Assert.True(HandStrengthExpressionHelper.Evaluate("(False || True) && !False"));
            Assert.False(HandStrengthExpressionHelper.Evaluate("True && !(True || False)"));
        }

        [Fact]
        public void BetSizingHitsTheRaiseByItsSizeToThePreviousBet()
        {
            var hand = PacificHand();
            // On the sample hand's flop, the third action is a raise three times the bet before
            // it. So 2.5 to 3.5 hits and 4 to 5 doesn't.
            var raise = hand.GetStreetData(Streets.Flop).Actions[2];
            BetSizingOption Option(double left, double right) => new BetSizingOption
            {
                ActionType = ActionTypes.Raise, HandStage = HandStage.Postflop, ToPrevAction = true,
                AmountRange = new Range(left, right), StacksizeToXRange = new Range(0, double.PositiveInfinity)
            };

            Assert.True(BetSizingHelper.ActionHitCase(raise, Option(2.5, 3.5), raise.Player));
            Assert.False(BetSizingHelper.ActionHitCase(raise, Option(4, 5), raise.Player));
            // The call faces the raise, three times the bet it answers.
            var call = hand.GetStreetData(Streets.Flop).Actions[3];
            Assert.True(BetSizingHelper.ActionHitCase(call, new BetSizingOption
            {
                ActionType = ActionTypes.Call, HandStage = HandStage.Postflop, ToPrevAction = true,
                AmountRange = new Range(2.5, 3.5), StacksizeToXRange = new Range(0, double.PositiveInfinity)
            }, call.Player));
        }

        [Fact]
        public void ReportDataOfAHandKeepsItsFieldsThroughTheBitPacking()
        {
            var hand = PacificHand();

            var data = ReportHandData.FromHand(hand, hand.HeroPlayer, 7, new PlayersBaseStatsRepository());

            // These values come from Hero's part in the sample hand.
            Assert.Equal(145, data.AmountWon);
            Assert.Equal(Positions.BB, data.Position);
            Assert.Equal(PreflopActionRows.C, data.PreflopActionRow);
            Assert.Equal(Streets.Turn, data.LastStreet);
            Assert.True(data.IsOutOfPositionFlop);
            Assert.Equal(13, data.HoleCardsCellNmb);
        }

        [Fact]
        public void StatPackageCellsReadPositions()
        {
            // Positions are read as comma-separated names or a group name such as Blinds. Unknown
            // text fails.
            Assert.True(PackageCellDataReader.TryReadPositions("CO, BTN", out var positions));
            Assert.Equal(Positions.CO | Positions.BTN, positions);
            Assert.True(PackageCellDataReader.TryReadPositions("Blinds", out positions));
            Assert.Equal(Positions.SB | Positions.BB, positions);
            Assert.False(PackageCellDataReader.TryReadPositions("nowhere", out _));
        }

        [Fact]
        public void DateHashesCountDaysAcrossTheYearEnd()
        {
            // Five days on from the second-last day of a year must land in the next year.
            var hash = new DateTime(2026, 12, 30).ToDateHash();

            Assert.Equal(new DateTime(2026, 12, 30), hash.ToDateTime());
            Assert.Equal(new DateTime(2027, 1, 4), hash.IncrementDays(5).ToDateTime());
        }
    }
}
