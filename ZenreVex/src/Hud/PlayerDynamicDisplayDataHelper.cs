using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public static class PlayerDynamicDisplayDataHelper
    {
        /// <summary>
        /// What the player did in the hand so far, with the display filters he hit (none when
        /// null).
        /// </summary>
        public static PlayerDynamicDisplayData GetData(Hand hand, PlayerInHand player, List<int> hitedDisplayFiltersIds)
        {
            // With no preflop data the list is empty, so every preflop flag below is false.
            var preflopActions = hand.GetStreetData(Streets.Preflop)?.Actions ?? new List<ActionInHand>();
            var playersOnFlop = hand.GetPlayersOnStreet(Streets.Flop);
            var firstAction = hand.GetAllActions().FirstOrDefault();
            // Only calls, raises and bets count as voluntary. Checks and folds do not.
            var vpipActions = preflopActions.Where(x => x.Type == ActionTypes.Call || x.Type == ActionTypes.Raise || x.Type == ActionTypes.Bet).ToList();
            var firstVpipAction = vpipActions.FirstOrDefault();
            double? effStackAmongVpiped = null;
            if (firstVpipAction != null)
            {
                var otherStacks = vpipActions.Select(x => x.Player).Where(x => x != firstVpipAction.Player).Select(x => x.InitialStacksize).ToList();
                // The first voluntary player's stack at that action, capped by the biggest other
                // voluntary player's initial stack. For example, 1500 against 800 and 1200 gives
                // 1200. When he acted alone, his own stack is used.
                effStackAmongVpiped = otherStacks.Count > 0 ? Math.Min(firstVpipAction.Stacksize, otherStacks.Max()) : firstVpipAction.Stacksize;
            }

            return new PlayerDynamicDisplayData
            {
                Player = player.Nickname.ToNicknameRoom(hand.Room),
                IsFolded = player.IsFolded,
                HitedDisplayFiltersIds = hitedDisplayFiltersIds ?? new List<int>(),
                OpenRaisedPreflop = IsPlayersAction(preflopActions, player, ActionTypes.Raise, 0, true),
                CalledOpenRaisePreflop = IsPlayersAction(preflopActions, player, ActionTypes.Call, 1, false),
                Did3betPreflop = IsPlayersAction(preflopActions, player, ActionTypes.Raise, 1, false),
                Called3betPreflop = IsPlayersAction(preflopActions, player, ActionTypes.Call, 2, false),
                IsHeadsUpOnFlop = playersOnFlop != null && playersOnFlop.Count == 2 && playersOnFlop.Contains(player),
                CurrentStreet = hand.StreetDatas.LastOrDefault()?.Street ?? Streets.Preflop,
                PlayersLeftCount = hand.Players.Count(x => !x.IsSittingOut && !x.IsFolded),
                EffStackOnFirstActionInBB = firstAction != null ? Divide(firstAction.EffStacksize, hand.BBAmount) : (double?)null,
                EffStackOnFirstActionInM = firstAction != null ? Divide(firstAction.EffStacksize, hand.M) : (double?)null,
                EffStackOnFirstActionAmongVpipedInBB = effStackAmongVpiped != null ? Divide(effStackAmongVpiped.Value, hand.BBAmount) : (double?)null,
                EffStackOnFirstActionAmongVpipedInM = effStackAmongVpiped != null ? Divide(effStackAmongVpiped.Value, hand.M) : (double?)null
            };
        }

        /// <summary>
        /// Whether the player made an action of the type preflop facing as many raises; an open
        /// raise also faces no call.
        /// </summary>
        private static bool IsPlayersAction(List<ActionInHand> preflopActions, PlayerInHand player, ActionTypes type, int raisesBefore, bool unopened)
        {
            for (var i = 0; i < preflopActions.Count; i++)
            {
                var action = preflopActions[i];
                if (action.Nickname != player.Nickname || action.Type != type)
                    continue;

                // Counts the raises and bets before this action. For example, Called3betPreflop
                // needs a call after exactly two. Any of his matching actions can satisfy this,
                // not just the first.
                var before = preflopActions.Take(i).ToList();
                // An open raise also needs everyone before to have folded, so a limp before it
                // fails the test.
                if (before.Count(x => x.Type == ActionTypes.Raise || x.Type == ActionTypes.Bet) == raisesBefore
                    && (!unopened || before.All(x => x.Type == ActionTypes.Fold)))
                    return true;
            }

            return false;
        }

        private static double Divide(double value, double divisor)
        {
            // A zero or negative divisor gives 0 instead of infinity or NaN. This covers a missing
            // big blind or M.
            return divisor > 0 ? value / divisor : 0;
        }
    }
}
