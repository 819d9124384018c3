using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Replayer;
using ZenreVex.Replayer.Chips;
using Xunit;

namespace CalsaLia.Tests
{
    // The replayer's windows need WPF; these are the states it steps through, worked out from the
    // parsed hand.
    public class ReplayerTests
    {
        private static Hand Load(string name) => Hand.FromHandHistory(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", name)));

        private static ReplayerSeatState Seat(ReplayerHandState state, string nickname) => state.GetSeatState(nickname);

        [Fact]
        public void HandIsReplayedToItsEndWithThePotAndStacksOfTheHandHistory()
        {
            var states = ReplayerHandStatesBuilder.Build(Load("wpn_cash.txt"));

            // Blinds posted, 9 actions, flop, turn and river dealt, and the pot given out.
            Assert.Equal(15, states.Count);
            Assert.True(states[0].IsFirstState);
            // The pot already counts the blinds lying in front of the seats: 0.01 + 0.02 = 0.03.
            Assert.Equal((0.01, 0.02, 0.03), (Seat(states[0], "player1").BetAmount, Seat(states[0], "hero").BetAmount, states[0].Pot));

            // The second-to-last state is the river before the pot is given out. player3's cards
            // are shown only in the final state.
            var river = states[states.Count - 2];
            Assert.Equal(0.49, river.Pot, 6);
            Assert.Equal(5, river.BoardCards.Count);
            Assert.False(Seat(river, "player3").IsCardsShown);

            var final = states.Last();
            Assert.True(final.IsFinalState);
            // Seats are listed in seat order.
            Assert.Equal(new[] { 2.13, 2.23, 1.26 }, final.Seats.Select(x => x.Stacksize));
            Assert.All(final.Seats, x => Assert.Equal(0, x.BetAmount));
            Assert.Equal(0.47, Seat(final, "hero").WonAmount, 6);
            Assert.True(Seat(final, "player3").IsCardsShown);
        }

        [Fact]
        public void NewStreetCollectsTheBetsIntoThePotAndDealsItsCards()
        {
            var states = ReplayerHandStatesBuilder.Build(Load("pacific_cash.txt"));
            var flop = states.First(x => x.Street == Streets.Flop);
            var beforeFlop = states[flop.StateIndex - 1];

            // A step back over the street's start gives the bets back to the seats.
            Assert.Equal((0.30, 0.30, 0.65), (Seat(beforeFlop, "Bob").BetAmount, Seat(beforeFlop, "Hero").BetAmount, beforeFlop.Pot));
            Assert.Empty(beforeFlop.BoardCards);

            // At the flop's start the bets are already collected, so the initial pot and the pot
            // are equal.
            Assert.Equal((0.65, 0.65), (flop.InitialPot, flop.Pot));
            Assert.All(flop.Seats, x => Assert.Equal(0, x.BetAmount));
            Assert.Equal("2h7dKc", string.Concat(flop.BoardCards));
            Assert.True(Seat(flop, "Hero").IsActive);

            var turn = states.First(x => x.Street == Streets.Turn);
            // 3.05 = 0.65 + 1.20 from each of Hero and Bob on the flop.
            Assert.Equal(3.05, turn.InitialPot, 6);
            Assert.Equal(4, turn.BoardCards.Count);
        }

        [Fact]
        public void UncalledBetGoesBackToTheBettorAtTheEnd()
        {
            var states = ReplayerHandStatesBuilder.Build(Load("pacific_cash.txt"));
            var fold = states[states.Count - 2];

            Assert.Equal(ActionTypes.Fold, Seat(fold, "Bob").LastAction);
            Assert.True(Seat(fold, "Bob").IsFolded);
            // 5.05 = the turn's 3.05 + Hero's uncalled 2.
            Assert.Equal((2, 5.05), (Seat(fold, "Hero").BetAmount, fold.Pot));

            var final = states.Last();
            Assert.Equal((11.45, 11.00), (Seat(final, "Hero").Stacksize, Seat(final, "Bob").Stacksize));
            // Hero takes his 2 back besides the 2.95 he collected.
            Assert.Equal(4.95, Seat(final, "Hero").WonAmount, 6);
        }

        [Fact]
        public void AntesGoIntoThePotAndBlindsLieInFrontOfTheSeats()
        {
            var states = ReplayerHandStatesBuilder.Build(Hand.FromHandHistory(string.Join("\n",
                "Game started at: 2026/1/5 9:07:33",
                "Game ID: 2 0.50/1 (PRR) Duo (Hold'em)",
                "Seat 2 is the button",
                "Seat 1: bb (100).",
                "Seat 2: sb (100).",
                "Player sb has ante (0.10)",
                "Player bb has ante (0.10)",
                "Player sb has small blind (0.50)",
                "Player bb has big blind (1)",
                "Player sb folds",
                "------ Summary ------",
                "*Player bb does not show cards.Bets: 1.10. Collects: 1.20. Wins: 0.60.")));

            var first = states[0];
            // Antes go straight into the pot: 0.1 + 0.1 = 0.2 initial, and with the blinds 0.2 +
            // 0.5 + 1 = 1.7.
            Assert.Equal((0.2, 1.7), (first.InitialPot, first.Pot));
            // 98.9 = 100 − 0.1 ante − 1 blind. The sb seat has 100 − 0.1 − 0.5 = 99.4.
            Assert.Equal((98.9, 1.0), (Seat(first, "bb").Stacksize, Seat(first, "bb").BetAmount));
            Assert.Equal((99.4, 0.5), (Seat(first, "sb").Stacksize, Seat(first, "sb").BetAmount));
            // bb ends with 98.9 + the 1.7 pot = 100.6.
            Assert.Equal(new[] { 100.6, 99.4 }, states.Last().Seats.Select(x => x.Stacksize));
        }

        [Fact]
        public void PartialHandStopsAtItsLastActionWithoutPayingThePot()
        {
            var partial = HandHelper.GetPartialHandProcessed(Load("pacific_cash.txt"), 4, Streets.Flop);
            var states = ReplayerHandStatesBuilder.Build(partial);

            Assert.False(states.Last().IsFinalState);
            Assert.Equal(ActionTypes.Check, Seat(states.Last(), "Hero").LastAction);
            Assert.Equal(0, Seat(states.Last(), "Hero").WonAmount);
        }

        [Fact]
        public void BetIsDrawnWithTheFewestChipsOneHeapPerDenomination()
        {
            var chips = new List<ReplayerChip> { new ReplayerChip { Value = 1 }, new ReplayerChip { Value = 25 }, new ReplayerChip { Value = 5 } };

            var bet = ChipHelper.GetChips(37, chips);
            // 37 is paid largest chip first whatever the list order: 25 + 5 + 5 + 1 + 1.
            Assert.Equal(new[] { 25d, 5, 5, 1, 1 }, bet.Select(x => x.Value));

            // Heaps hold two chips at most, and no more than three heaps are drawn.
            var heaps = ChipHelper.GetChipHeaps(bet, 3, 2);
            Assert.Equal(new[] { "25", "5,5", "1,1" }, heaps.Select(x => string.Join(",", x.Select(c => c.Value))));
            // 8 gives chips 5, 1, 1, 1. Heaps of two make 5, then 1,1, then 1, and the cap of two
            // heaps drops the last.
            Assert.Equal(2, ChipHelper.GetChipHeaps(ChipHelper.GetChips(8, chips), 2, 2).Count);
        }
    }
}
