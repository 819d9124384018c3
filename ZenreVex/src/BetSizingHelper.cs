/*
 * Decides whether a recorded poker action matches a bet-sizing option, either as an action
 * actually taken (ActionHitCase) or as a chance to take it (ActionHitOpp). Both compare the action
 * type, the hand stage derived from the street, a sizing amount and an effective-stack ratio. The
 * unit for the amount and the ratio comes from the option's flags: pot, big blinds, M or previous
 * action. For checks and calls the sizing is read from the previous non-fold action, because that
 * is the action being answered. For bets and raises, the opportunity test scales the whole legal
 * amount range into the option's unit and checks for overlap instead of containment.
 */
using ZenreVex.ParseAndProcess;
using System;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex {
    public static class BetSizingHelper {

        public static bool ActionHitCase(ActionInHand actionInHand, BetSizingOption bsOption, PlayerInHand playerInHand) {
            switch (bsOption.ActionType) {
                case ActionTypes.Check:
                case ActionTypes.Call:
                    // A check or call with no earlier non-fold action has nothing to measure
                    // against, so it never matches.
                    if (actionInHand.PreviousNonFoldAction == null)
                        return false;

                    if (actionInHand.Type == bsOption.ActionType &&
                        actionInHand.Street.ToHandStage() == bsOption.HandStage &&
                        bsOption.AmountRange.Contains(GetAmount(actionInHand.PreviousNonFoldAction, bsOption), 0.001) &&
                        bsOption.StacksizeToXRange.Contains(GetStacksizeToX(actionInHand.PreviousNonFoldAction, bsOption), 0.0) &&
                        (bsOption.IsAllin ? actionInHand.PreviousNonFoldAction.IsAlmostAllin : true)) {
                        // NotAllin rejects a previous action that was almost all-in, so setting
                        // both IsAllin and NotAllin makes this case return false.
                        if (bsOption.NotAllin)
                            return !actionInHand.PreviousNonFoldAction.IsAlmostAllin;

                        return true;
                    }

                    return false;

                case ActionTypes.Bet:
                case ActionTypes.Raise:
                // Any action type not listed above is also compared here, using the action's own
                // amount and stack ratio.
                default:
                    if (actionInHand.Type == bsOption.ActionType &&
                        actionInHand.Street.ToHandStage() == bsOption.HandStage &&
                        bsOption.AmountRange.Contains(GetAmount(actionInHand, bsOption), 0.001) &&
                                bsOption.StacksizeToXRange.Contains(GetStacksizeToX(actionInHand, bsOption), 0.001) &&
                               (bsOption.IsAllin ? actionInHand.IsAlmostAllin : true) &&
                           (bsOption.NotAllin ? !actionInHand.IsAlmostAllin : true)) {
                        return true;
                    }
                    return false;
            }
        }

        public static bool ActionHitOpp(ActionInHand actionInHand, BetSizingOption bsOption, PlayerInHand playerInHand, Hand hand) {
            switch (bsOption.ActionType) {
                case ActionTypes.Check:
                case ActionTypes.Call:
                    if (actionInHand.PreviousNonFoldAction == null)
                        return false;

                    // IsAnalogueTo is used instead of equality, so an opportunity can be counted
                    // for an action type that differs from the option's type.
                    if (!actionInHand.Type.IsAnalogueTo(bsOption.ActionType) ||
                        actionInHand.Street.ToHandStage() != bsOption.HandStage) {
                        return false;
                    }

                    if (bsOption.AmountRange.Contains(GetAmount(actionInHand.PreviousNonFoldAction, bsOption), 0.001) &&
                        bsOption.StacksizeToXRange.Contains(GetStacksizeToX(actionInHand.PreviousNonFoldAction, bsOption), 0.0) &&
                        (bsOption.IsAllin ? actionInHand.PreviousNonFoldAction.IsAlmostAllin : true)) {
                        if (bsOption.NotAllin)
                            return !actionInHand.PreviousNonFoldAction.IsAlmostAllin;

                        return true;
                    }
                    return false;

                case ActionTypes.Bet:
                case ActionTypes.Raise:
                default:
                    if (actionInHand.Type.IsAnalogueTo(bsOption.ActionType) &&
                        actionInHand.Street.ToHandStage() == bsOption.HandStage &&
                        GetPossibleAmountRange(actionInHand, bsOption, hand).Intersect(bsOption.AmountRange, 0.001) &&
                                bsOption.StacksizeToXRange.Contains(GetStacksizeToX(actionInHand, bsOption), 0.001)) {
                        // A raise opportunity also needs IsRaisePossible to be true; a bet needs
                        // nothing further.
                        if (bsOption.ActionType == ActionTypes.Raise)
                            return actionInHand.IsRaisePossible;

                        return true;
                    }

                    return false;
            }
        }

        /// <summary>
        /// The flags are tested in the order ToPot, InBB, InM, ToPrevAction, and the first one set
        /// wins. For example, an EffStacksize of 300 with a PotBeforeAction of 100 gives 3.0 when
        /// ToPot is set.
        /// </summary>
        static double GetStacksizeToX(ActionInHand a, BetSizingOption b) {
            if (b.ToPot)
                return a.EffStacksize / a.PotBeforeAction;

            if (b.InBB)
                return a.EffStacksizeInBB;

            if (b.InM)
                return a.EffStacksizeInM;

            if (b.ToPrevAction)
                return a.EffStacksizeToPrevAction;

            throw new ArgumentException("wrong stacksize type");
        }

        /// <summary>
        /// This uses the same flag order as GetStacksizeToX, so the amount and the ratio are always
        /// expressed in the same unit.
        /// </summary>
        static double GetAmount(ActionInHand a, BetSizingOption b) {
            if (b.ToPot)
                return a.AmountToPot;

            if (b.InBB)
                return a.AmountEffInBB;

            if (b.InM)
                return a.AmountEffInM;

            if (b.ToPrevAction)
                return a.AmountToPrevAction;

            throw new ArgumentException("wrong amount type");
        }

        /// <summary>
        /// Builds the range of amounts the player could legally have chosen for the option's action
        /// type, then scales it by the unit picked from the flags. The flag order here is InBB,
        /// InM, ToPot, ToPrevAction.
        /// </summary>
        public static Range GetPossibleAmountRange(ActionInHand actionInHand, BetSizingOption bs, Hand hand) {
            Range possibleRange;
            switch (bs.ActionType) {
                case ActionTypes.Bet:
                    possibleRange = actionInHand.PossibleBetAmountRange.Clone();
                    break;

                case ActionTypes.Raise:
                    possibleRange = actionInHand.PossibleRaiseAmountRange.Clone();
                    break;

                case ActionTypes.Call:
                    // A check or a call has a single legal amount, so the range is the one point
                    // AmountToCall.
                    possibleRange = new Range(actionInHand.AmountToCall, actionInHand.AmountToCall);
                    break;

                case ActionTypes.Check:
                    possibleRange = new Range(actionInHand.AmountToCall, actionInHand.AmountToCall);
                    break;

                default:
                    throw new InvalidOperationException("in GetPossibleAmountRamge can't be bs.ActionType == Check");
            }

            if (bs.InBB)
                return possibleRange.Divide(hand.BBAmount);
            if (bs.InM)
                return possibleRange.Divide(hand.M);
            if (bs.ToPot)
                return possibleRange.Divide(actionInHand.PotBeforeAction);
            if (bs.ToPrevAction) {
                // Dividing by the previous amount is only done when that amount is positive;
                // otherwise a default Range is returned.
                if (actionInHand.PreviousNonFoldAction != null && actionInHand.PreviousNonFoldAction.Amount > 0) {
                    return possibleRange.Divide(actionInHand.PreviousNonFoldAction.Amount);
                }
                else {
                    return new Range();
                }
            }
            // Reached only when no unit flag is set.
            throw new ArgumentException("wrong amount type");
        }
    }

}
