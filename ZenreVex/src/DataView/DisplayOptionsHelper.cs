/*
 * Decides whether a HUD display option applies to a player, in two stages. HitsInitialOptions and
 * HitsInitialOptionsBasedOnPreviousHand test facts known when a hand starts: room, ante, blinds,
 * chipsum, seat positions, stack sizes in BB and M, hand counts and the opportunity count from
 * HitsOpportunities. The previous-hand variant takes stacks and positions from estimates for the
 * next hand. HitsOnHandStart wraps the first check with further hand-start conditions.
 * HitsDynamicOptions instead tests live per-player data during play: which other display filters
 * the player already hit, fold state, preflop actions, current street, players left and
 * first-action stacks.
 */
using System;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Every member is static and keeps no state; results depend only on the arguments, plus the
    /// global HUD config read in HitsDynamicOptions.
    /// </summary>
    public static class DisplayOptionsHelper
    {
        public static bool HitsOnHandStart(Hand hand, PlayerInHand player, PlayerInHand hero, DisplayOptions displayOptions, int playerHandsCount, bool playerIsFish, GameTypeStatData gameTypeStatData, int contextFilterId)
        {
            // A non-empty FiltersToHit needs the ids of filters the player has already hit, which
            // only HitsDynamicOptions receives, so such options never hit at hand start.
            if (displayOptions.FiltersToHit.Count == 0)
                if (HitsInitialOptions(hand, player, hero, displayOptions, playerHandsCount, playerIsFish, gameTypeStatData, contextFilterId))
                    if (displayOptions.CanHitOnHandStart())
                        return displayOptions.PlayersLeftRange.Contains(hand.PlayersLeftCount);

            return false;
        }

        /// <summary>
        /// Every nested condition must hold; the first failing one falls through to false. With a
        /// null hero, the hero-stack ranges and the effective-stack-vs-hero ranges pass only when
        /// unbounded (IsZeroToInf). Effective stack vs hero is the smaller of the player's and the
        /// hero's initial stack, so a 40 BB player against a 25 BB hero is tested at 25. Position
        /// masks are flags combined with &amp;: a mask of BTN|CO with the player on BTN gives a
        /// non-zero result and passes.
        /// </summary>
        public static bool HitsInitialOptions(Hand hand, PlayerInHand player, PlayerInHand hero, DisplayOptions displayOptions, int playerHandsCount, bool playerIsFish, GameTypeStatData gameTypeStatData, int contextFilterId)
        {
            // IsZoom, IsPacific, IsReg, IsFish and IsNotPacific only restrict when set; a false
            // flag skips its check. With no hero or a sitting-out hero, the hero-position test
            // also passes when HerosPosition is the full mask of the ten seats UTG through BB;
            // otherwise the hero's position must share a bit with the mask. The preflop
            // in/out-of-position flags compare positions by enum order, while the other pair uses
            // IsInPosition with the hand's active player count.
            if (!displayOptions.IsZoom || hand.IsZoom)
                if (!displayOptions.IsPacific || hand.Room == Poker.Rooms.Pacific)
                    if (displayOptions.Ante.Contains(hand.Ante))
                        if (HitsOpportunities(displayOptions, gameTypeStatData, contextFilterId))
                            if (!displayOptions.IsReg || !playerIsFish)
                                if (!(displayOptions.IsFish && playerIsFish == false))
                                    if ((hero != null && displayOptions.HerosInitialStacksizeInBBRange.Contains(hero.InitialStacksizeInBB)) || (hero == null && displayOptions.HerosInitialStacksizeInBBRange.IsZeroToInf))
                                        if ((hero != null && displayOptions.HerosInitialStacksizeInMRange.Contains(hero.InitialStacksizeInM)) || (hero == null && displayOptions.HerosInitialStacksizeInMRange.IsZeroToInf))
                                            if (displayOptions.EffInitialStackVsHeroInBB.IsZeroToInf || (hero != null && displayOptions.EffInitialStackVsHeroInBB.Contains(Math.Min(player.InitialStacksizeInBB, hero.InitialStacksizeInBB))))
                                                if (displayOptions.EffInitialStackVsHeroInM.IsZeroToInf || (hero != null && displayOptions.EffInitialStackVsHeroInM.Contains(Math.Min(player.InitialStacksizeInM, hero.InitialStacksizeInM))))
                                                    if (displayOptions.Chipsum.Contains(hand.Chipsum))
                                                        if (displayOptions.IncludingRooms == null || displayOptions.IncludingRooms.Contains(hand.Room))
                                                            if (displayOptions.ExcludingRooms == null || !displayOptions.ExcludingRooms.Contains(hand.Room))
                                                                if (!(displayOptions.IsNotPacific && hand.Room == Poker.Rooms.Pacific))
                                                                    if (displayOptions.IsIgnored == false && displayOptions.InitialPlayersRange.Contains(hand.ActivePlayersCount) &&
                                                                        displayOptions.BBRange.Contains(hand.BBAmount) &&
                                                                        ((displayOptions.Position & player.Position) != 0) && (((hero == null || hero.IsSittingOut) && displayOptions.HerosPosition == (Poker.Positions.UTG | Poker.Positions.UTG1 | Poker.Positions.UTG2 | Poker.Positions.MP | Poker.Positions.MP1 | Poker.Positions.MP2 | Poker.Positions.CO | Poker.Positions.BTN | Poker.Positions.SB | Poker.Positions.BB)) ||
                                                                        (hero != null && ((displayOptions.HerosPosition & hero.Position) != 0))) &&
                                                                        displayOptions.InitialStacksizeInMRange.Contains(player.InitialStacksizeInM) &&
                                                                        displayOptions.InitialStacksizeInBBRange.Contains(player.InitialStacksizeInBB) &&
                                                                        displayOptions.EffInitialStacksizeInMRange.Contains(player.EffInitialStacksizeInM) && displayOptions.EffInitialStacksizeInBBRange.Contains(player.EffInitialStacksizeInBB) && displayOptions.EffInitialStackAmongNextPlayersInBB.Contains(player.EffStackAmongNextPlayersInBB) && displayOptions.EffInitialStackAmongNextPlayersInM.Contains(player.EffStackAmongNextPlayersInM) &&
                                                                        displayOptions.HandsRange.Contains(playerHandsCount) &&

                                                                        (displayOptions.IsInPositionToHero == false || (hero != null && player.Position.IsInPosition(hero.Position, hand.ActivePlayersCount))) &&
                                                                        (displayOptions.IsOutOfPositionToHero == false || (hero != null && player.Position.IsInPosition(hero.Position, hand.ActivePlayersCount) == false)) &&

                                                                        (displayOptions.IsInPositionToHeroPreflop == false || (hero != null && player.Position < hero.Position)) &&
                                                                        (displayOptions.IsOutOfPositionToHeroPreflop == false || (hero != null && player.Position > hero.Position)))
                                                                    {
                                                                        // An unbounded first-action stack range needs no
                                                                        // further checks.
                                                                        if (displayOptions.EffStackOnFirstActionRange.IsZeroToInf)
                                                                            return true;

                                                                        // For the first player to act, the initial effective
                                                                        // stack is tested as the first-action stack, in BB
                                                                        // or M depending on IsEffStackOnFirstActionInBB; any
                                                                        // other player falls through to false here, and
                                                                        // HitsDynamicOptions tests this range against live
                                                                        // data instead.
                                                                        if (player.IsFirstToActInHand)
                                                                            return displayOptions.EffStackOnFirstActionRange.Contains(displayOptions.IsEffStackOnFirstActionInBB ? player.EffInitialStacksizeInBB : player.EffInitialStacksizeInM);
                                                                    }

            // Reached when any condition fails, or when a bounded first-action range meets a
            // player who is not first to act.
            return false;
        }

        /// <summary>
        /// Same filtering as HitsInitialOptions, but for the hand about to start. Stacks and
        /// positions come from the players' Estimated...InNextHand values. Stacks are divided by
        /// the passed hand's BBAmount or M and run through RoundDeviation before the range checks.
        /// Example: an estimated stack of 1500 with BBAmount 100 gives 15 before rounding.
        /// </summary>
        public static bool HitsInitialOptionsBasedOnPreviousHand(Hand hand, PlayerInHand player, PlayerInHand hero, DisplayOptions displayOptions, int handsCount, bool playerIsFish, GameTypeStatData gameTypeStatData, int contextFilterId)
        {
            // As in HitsInitialOptions, a null hero lets each hero-relative range pass only when
            // it is unbounded.
            if ((displayOptions.EffInitialStackVsHeroInBB.IsZeroToInf || (hero != null && displayOptions.EffInitialStackVsHeroInBB.Contains((Math.Min(player.EstimatedInitialStackInNextHand, hero.EstimatedInitialStackInNextHand) / hand.BBAmount).RoundDeviation()))))
                if (displayOptions.EffInitialStackVsHeroInM.IsZeroToInf || (hero != null && displayOptions.EffInitialStackVsHeroInM.Contains((Math.Min(player.EstimatedInitialStackInNextHand, hero.EstimatedInitialStackInNextHand) / hand.M).RoundDeviation())))
                    if (displayOptions.HerosInitialStacksizeInBBRange.IsZeroToInf || (hero != null && displayOptions.HerosInitialStacksizeInBBRange.Contains((hero.EstimatedInitialStackInNextHand / hand.BBAmount).RoundDeviation())))
                        if (displayOptions.HerosInitialStacksizeInMRange.IsZeroToInf || (hero != null && displayOptions.HerosInitialStacksizeInMRange.Contains((hero.EstimatedInitialStackInNextHand / hand.M).RoundDeviation())))
                            if (displayOptions.HandsRange.Contains(handsCount))
                                if (displayOptions.IncludingRooms == null || displayOptions.IncludingRooms.Contains(hand.Room))
                                    if (displayOptions.ExcludingRooms == null || !displayOptions.ExcludingRooms.Contains(hand.Room))
                                        if (!displayOptions.IsNotPacific || hand.Room != Poker.Rooms.Pacific)
                                            if (!displayOptions.IsInPositionToHero || (hero != null && player.EstimatedPositionInNextHand.IsInPosition(hero.EstimatedPositionInNextHand, hand.EstimatedActivePlayersCountInNextHand)))
                                                if (!displayOptions.IsOutOfPositionToHero || (hero != null && player.EstimatedPositionInNextHand.IsInPosition(hero.EstimatedPositionInNextHand, hand.EstimatedActivePlayersCountInNextHand) == false))
                                                    if (!displayOptions.IsReg || !playerIsFish)
                                                        if (!(displayOptions.IsFish && playerIsFish == false))
                                                            if (!displayOptions.IsInPositionToHeroPreflop || (hero != null && player.EstimatedPositionInNextHand < hero.EstimatedPositionInNextHand))
                                                                if (!displayOptions.IsOutOfPositionToHeroPreflop || (hero != null && player.EstimatedPositionInNextHand > hero.EstimatedPositionInNextHand))
                                                                    if (!displayOptions.IsZoom || hand.IsZoom)
                                                                        if (!displayOptions.IsPacific || hand.Room == Poker.Rooms.Pacific)
                                                                            if (displayOptions.CanHitOnHandStart())
                                                                                if (displayOptions.IsIgnored == false && displayOptions.FiltersToHit.Count == 0)
                                                                                {
                                                                                    // Ante, opportunity count, chipsum, active player
                                                                                    // count and blind size are read from the passed hand
                                                                                    // as it stands, not estimated.
                                                                                    if (displayOptions.Ante.Contains(hand.Ante))
                                                                                        if (HitsOpportunities(displayOptions, gameTypeStatData, contextFilterId))
                                                                                            if (displayOptions.Chipsum.Contains(hand.Chipsum))
                                                                                            {
                                                                                                // Here only a null hero, not a sitting-out one, lets
                                                                                                // the full ten-seat HerosPosition mask stand in for
                                                                                                // a hero position.
                                                                                                if (displayOptions.InitialPlayersRange.Contains(hand.ActivePlayersCount) &&
                                                                                                    displayOptions.BBRange.Contains(hand.BBAmount) &&
                                                                                                    ((displayOptions.Position & player.EstimatedPositionInNextHand) != 0) && ((hero == null && displayOptions.HerosPosition == (Poker.Positions.UTG | Poker.Positions.UTG1 | Poker.Positions.UTG2 | Poker.Positions.MP | Poker.Positions.MP1 | Poker.Positions.MP2 | Poker.Positions.CO | Poker.Positions.BTN | Poker.Positions.SB | Poker.Positions.BB)) ||
                                                                                                    (hero != null && ((displayOptions.HerosPosition & hero.EstimatedPositionInNextHand) != 0))) &&
                                                                                                    displayOptions.InitialStacksizeInMRange.Contains((player.EstimatedInitialStackInNextHand / hand.M).RoundDeviation()) &&
                                                                                                    displayOptions.InitialStacksizeInBBRange.Contains((player.EstimatedInitialStackInNextHand / hand.BBAmount).RoundDeviation()) &&
                                                                                                    displayOptions.EffInitialStacksizeInBBRange.Contains((player.EstimatedEffInitialStackInNextHand / hand.BBAmount).RoundDeviation()) &&
                                                                                                    displayOptions.EffInitialStacksizeInMRange.Contains((player.EstimatedEffInitialStackInNextHand / hand.M).RoundDeviation()))
                                                                                                    return true;
                                                                                            }
                                                                                }

            // Reached when any condition fails, including options that are ignored or require
            // other filters to be hit.
            return false;
        }

        /// <summary>
        /// Each check below can only reject, so true comes back only when none of them vetoes the
        /// player.
        /// </summary>
        public static bool HitsDynamicOptions(DisplayOptions options, PlayerDynamicDisplayData data)
        {
            // No options means nothing to restrict, so the player always hits.
            if (options == null)
                return true;

            // An ignored option never hits, and without live data nothing can be checked.
            if (options.IsIgnored || data == null)
                return false;

            // In OR mode one hit filter id is enough; otherwise every listed id must be in
            // HitedDisplayFiltersIds. Example: FiltersToHit {2, 5} with hits {5} passes in OR mode
            // and fails otherwise.
            if (options.FiltersToHit.Count > 0)
                if (options.IsIncludingFiltersOR)
                {
                    if (options.FiltersToHit.Any(x => data.HitedDisplayFiltersIds.Contains(x)) == false)
                        return false;
                }
                else
                {
                    if (options.FiltersToHit.All(x => data.HitedDisplayFiltersIds.Contains(x)) == false)
                        return false;
                }

            // Exclusions mirror this: OR mode rejects on any excluded id that was hit, while the
            // other mode rejects only when every excluded id was hit.
            if (options.ExcludingFilters.Count > 0)
                if (options.IsExcludingFiltersOR)
                {
                    if (options.ExcludingFilters.Any(x => data.HitedDisplayFiltersIds.Contains(x)))
                        return false;
                }
                else
                {
                    if (options.ExcludingFilters.All(x => data.HitedDisplayFiltersIds.Contains(x)))
                        return false;
                }

            // Either the option's own setting or the global HUD setting hides players who have
            // folded.
            if ((options.HideWhenPlayerFolded || ConfigHudGeneral.I.HideHudIfFolded) && data.IsFolded)
                return false;

            // Each preflop-action flag, when set, requires that the player actually took that
            // action.
            if (options.IsPlayerDid3bet && data.Did3betPreflop == false)
                return false;

            if (options.IsPlayerDidCall3bet && data.Called3betPreflop == false)
                return false;

            if (options.IsPlayerDidCallOpenRaise && data.CalledOpenRaisePreflop == false)
                return false;

            if (options.IsPlayerDidOpenRaise && data.OpenRaisedPreflop == false)
                return false;

            if (options.IsHuOnFlop && data.IsHeadsUpOnFlop == false)
                return false;

            // A street whose Show flag is off hides the option on that street; the players-left
            // range applies on every street.
            if ((options.ShowOnPreflop == false && data.CurrentStreet == Poker.Streets.Preflop) ||
                (options.ShowOnFlop == false && data.CurrentStreet == Poker.Streets.Flop) ||
                (options.ShowOnTurn == false && data.CurrentStreet == Poker.Streets.Turn) ||
                (options.ShowOnRiver == false && data.CurrentStreet == Poker.Streets.River) ||
                (options.PlayersLeftRange.Contains(data.PlayersLeftCount) == false))
                return false;

            // A bounded range rejects players without a BB first-action value. Only the BB value's
            // HasValue is checked, so the M value must be present whenever the BB one is.
            if (options.EffStackOnFirstActionRange.IsZeroToInf == false && (data.EffStackOnFirstActionInBB.HasValue == false || options.EffStackOnFirstActionRange.Contains(options.IsEffStackOnFirstActionInBB ? data.EffStackOnFirstActionInBB.Value : data.EffStackOnFirstActionInM.Value) == false))
                return false;

            // This is the last check, so its result is returned directly; with a bounded range, a
            // missing VPIP'd-among value fails.
            if (options.EffStackOnFirstActionAmongVpipedRange.IsZeroToInf == false)
            {
                if (data.EffStackOnFirstActionAmongVpipedInBB == null)
                    return false;
                return options.EffStackOnFirstActionAmongVpipedRange.Contains(options.IsEffStackOnFirstActionAmongVpipedInBB ? data.EffStackOnFirstActionAmongVpipedInBB.Value : data.EffStackOnFirstActionAmongVpipedInM.Value);
            }

            return true;
        }

        /// <summary>
        /// Extension method that compares an opportunity count from the stat data with the option's
        /// Opportunities range.
        /// </summary>
        public static bool HitsOpportunities(this DisplayOptions displayOptions, GameTypeStatData gameTypeStatData, int contextFilterId)
        {
            // && binds tighter than ||, so this passes when both filter ids are zero or the range
            // is unbounded.
            if (displayOptions.OpportuniesFilterId == 0 && contextFilterId == 0 || displayOptions.Opportunities.IsZeroToInf)
                return true;

            // Without stat data the count is taken as zero, so only ranges that contain 0 pass.
            if (gameTypeStatData == null)
                return displayOptions.Opportunities.Contains(0);

            // The option's own filter id is used first, and zero falls back to contextFilterId.
            // Example: OpportuniesFilterId 0 and contextFilterId 7 query GetOpportunities(7).
            return displayOptions.Opportunities.Contains(gameTypeStatData.GetOpportunities(displayOptions.OpportuniesFilterId == 0 ? contextFilterId : displayOptions.OpportuniesFilterId));
        }
    }
}
