using System;
using System.Linq;
using ZenreVex.Hud;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    // The HUD windows need WPF; these are the steps of the side-software message path under them.
    public class HudTests
    {
        private const char F = (char)31, P = (char)30, V = (char)29;

        /// <summary>
        /// Game number and table handle 4243, blinds 0.05 and 0.1 and table size 6, then three
        /// player entries: Alice, Bob and Hero.
        /// </summary>
        private static string StartHand(long game) =>
            $"StartHand{F}{game}{F}4243{F}0.05{F}0.1{F}0{F}6{F}0{V}Alice{V}10{V}2{V}1{P}1{V}Bob{V}10{V}1{V}1{P}2{V}Hero{V}10{V}0{V}1";

        private class Heroname : IHeronameProvider
        {
            public string GetHeroname() => "Hero";
        }

        [Fact]
        public void SideSoftwareMessagesAreReadIntoTheirData()
        {
            var start = (StartHandMessageData)DynamicMessageParser.Parse(StartHand(1002), SideSoftware.WPNTools);
            Assert.Equal((1002L, new IntPtr(4243), 0.05, 0.1, 6), (start.GameNumber, start.TableHwnd, start.SBAmount, start.BBAmount, start.TableSize));
            Assert.Equal(new[] { "Alice", "Bob", "Hero" }, start.Players.Select(x => x.Nickname));

            // Action code 4 reads as a raise of 0.3. The handle is not in the action text; it is
            // the one from game 1002's start message.
            var action = (ActionMessageData)DynamicMessageParser.Parse($"Action{F}1002{F}Bob{F}4{F}0.3", SideSoftware.WPNTools);
            Assert.Equal(("Bob", ActionTypes.Raise, 0.3, new IntPtr(4243)), (action.Nickname, action.ActionType, action.BetAmount, action.TableHwnd));

            // Street code 1 is the flop, and the new board cards come in the order sent.
            var deal = (DealMessageData)DynamicMessageParser.Parse($"Deal{F}1002{F}1{F}Ah{F}Kd{F}2c", SideSoftware.WPNTools);
            Assert.Equal((Streets.Flop, "AhKd2c"), (deal.Street, string.Concat(deal.NewBoardCards)));

            // A message of no known kind is refused.
            Assert.Throws<ArgumentException>(() => DynamicMessageParser.Parse($"Hello{F}1002", SideSoftware.WPNTools));
        }

        [Fact]
        public void EarlyActionsWaitForTheirStartHandAndComeWithIt()
        {
            // An action for a game with no start message yet is held back, and the call returns
            // false.
            var early = DynamicMessageParser.Parse($"Action{F}3003{F}Alice{F}1{F}", SideSoftware.WPNTools);
            Assert.False(EarlyActionsManager.OnMessageReceived(early, out _));

            // The start message releases the held action, which then carries the start's table
            // handle.
            Assert.True(EarlyActionsManager.OnMessageReceived(DynamicMessageParser.Parse(StartHand(3003), SideSoftware.WPNTools), out var released));

            Assert.Same(early, Assert.Single(released));
            Assert.Equal(new IntPtr(4243), early.TableHwnd);
            // Once the start is known, later actions of that game pass straight through with
            // nothing to release.
            Assert.True(EarlyActionsManager.OnMessageReceived(DynamicMessageParser.Parse($"Action{F}3003{F}Bob{F}2{F}0.05", SideSoftware.WPNTools), out var none));
            Assert.Null(none);
        }

        [Fact]
        public void AHandIsBuiltFromTheMessagesOfItsTable()
        {
            var start = DynamicMessageParser.Parse(StartHand(4004), SideSoftware.WPNTools);
            var fold = DynamicMessageParser.Parse($"Action{F}4004{F}Alice{F}1{F}", SideSoftware.WPNTools);
            // The title helpers can be null because the sequences below carry no table title.
            var builder = new HandFromMessageManager(Rooms.WinningPokerNetwork, SideSoftware.WPNTools, new Heroname(), null, null);

            // The builder keeps the hand between calls, so the fold sequence adds to the hand
            // begun by the start.
            builder.GetHand(new DynamicMessagesSequence(start, null, SideSoftware.WPNTools));
            var hand = builder.GetHand(new DynamicMessagesSequence(fold, null, SideSoftware.WPNTools));
            hand.Process(null);

            Assert.Equal(4004, hand.GameNumber);
            Assert.Equal("Hero", hand.HeroPlayer.Nickname);
            // The three players, in message order, get button, small blind and big blind.
            Assert.Equal(new[] { Positions.BTN, Positions.SB, Positions.BB }, hand.Players.Select(x => x.Position));
            Assert.Equal(ActionTypes.Fold, hand.GetAllActions().Single().Type);
            Assert.False(hand.IsInInitialState);
            // After Alice folds, the action records Bob as next to act.
            Assert.Equal("Bob", hand.GetAllActions().Single().NextPlayerToAct?.Nickname);
        }
    }
}
