using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Import
{
    /// <summary>
    /// Checks a hand against filters for each of its players.
    /// <para>
    /// A filter asks, street by street, for rows of actions; the rows of a street are
    /// alternatives. A row matches a street when the player's actions there are, in order, the
    /// row's player actions, and each villain action of the row comes before the player action
    /// that follows it in the row; other villains' actions in between are passed over. Villain
    /// actions with the same non-zero PlayerId must be made by the same villain.
    /// </para>
    /// <para>
    /// The filter's last player action is its hit point. The player has an opportunity when the
    /// hand options, the hand strength, the streets before and the row up to the hit point
    /// match and he acts there in the situation asked for; it is a case when his action there
    /// matches as well, and what follows it in the row and on later streets. A filter without a
    /// player action is an opportunity in every hand whose options match, and a case when all
    /// its streets match.
    /// </para>
    /// <para>
    /// With IsStreetsOR each street is checked on its own and any one of them matching is
    /// enough. A hand-strength card (HandAnylizerHs) decides the opportunity by its Opp and the
    /// case by its Case. An action's stat ranges are asked, of the actor or of the villains left
    /// in the hand, of their statistics in PsdCache. The hit action is measured by each of the
    /// filter's bet sizing options (BetSizingHelper), which splits the stat, and the filter's
    /// board groups the board belongs to are noted; neither changes the opportunity or the case.
    /// </para>
    /// </summary>
    public class BuildStatsDataHelper
    {
        private static readonly ConditionalWeakTable<HandStrengthCard, HandStrengthProxy> Proxies = new ConditionalWeakTable<HandStrengthCard, HandStrengthProxy>();

        private static readonly HashSet<ActionParameters> LeftParameters =
            new HashSet<ActionParameters>(Enum.GetValues<ActionParameters>().Where(x => x.ToString().EndsWith("Left")));

        /// <summary>
        /// Parameters about the size of the action itself; they decide the case only, not the
        /// opportunity.
        /// </summary>
        private static readonly HashSet<ActionParameters> SizeParameters = new HashSet<ActionParameters>
        {
            ActionParameters.AmountInBBLeft, ActionParameters.AmountInBBRight,
            ActionParameters.AmountToPotLeft, ActionParameters.AmountToPotRight,
            ActionParameters.AmountToInitialPotLeft, ActionParameters.AmountToInitialPotRight,
            ActionParameters.AmountInMLeft, ActionParameters.AmountInMRight,
            ActionParameters.AmountToPrevActionLeft, ActionParameters.AmountToPrevActionRight,
            ActionParameters.BetSizeToEffStackLeft, ActionParameters.BetSizeToEffStackRight,
            ActionParameters.OnlyAllin, ActionParameters.ExcludeAllin
        };

        /// <summary>
        /// Every player who was dealt in gets his result; the filters he had an opportunity in
        /// get their check data, with the diagram groups of the filter whose filters his hand
        /// passed.
        /// </summary>
        public BuildStatsHandData GetBuildStatsHandData(Hand hand, IEnumerable<FilterGroupProxy> filterGroupsToImport, IEnumerable<FilterCheckProxy> filtersToImport)
        {
            var filterGroups = filterGroupsToImport.Where(x => x.FilterCheckProxy.BaseFilter != null).ToList();
            var filters = filtersToImport.Where(x => x.BaseFilter != null).Select(x => x.BaseFilter).ToList();
            var result = new BuildStatsHandData();
            var analyzer = new Lazy<HandAnylizerHs>(() => new HandAnylizerHs(hand));

            foreach (var player in hand.Players.Where(x => !x.IsSittingOut))
            {
                var playerCheckData = new PlayerCheckData
                {
                    Player = player.Nickname.ToNicknameRoom(hand.Room),
                    AmountWon = player.AmountWonInHand
                };

                foreach (var filter in filters)
                {
                    var checkData = Check(hand, player, filter, analyzer);
                    if (!checkData.HitCaseOpp.Opp) continue;

                    if (checkData.HitedAction != null)
                        checkData.BetSizingData = filter.GetBetSizingOptions()
                            .Select(x => new BetSizingCheckData
                            {
                                Id = x.IdShort, BetSizingOption = x,
                                Case = checkData.HitCaseOpp.Case && BetSizingHelper.ActionHitCase(checkData.HitedAction, x, player),
                                Opp = BetSizingHelper.ActionHitOpp(checkData.HitedAction, x, player, hand)
                            })
                            .Where(x => x.Case || x.Opp).ToList();
                    if (filter.DependsOnBoard())
                        checkData.HitedBoardGroups = HitBoardGroups(hand, filter);

                    if (filter.GroupsIds.Count > 0)
                    {
                        checkData.HitedGroups = filterGroups
                            .Where(x => filter.GroupsIds.Contains(x.FilterGroup.Id) && Check(hand, player, x.FilterCheckProxy.BaseFilter, analyzer).HitCaseOpp.Case)
                            .Select(x => (int)x.ShortId)
                            .ToList();
                    }

                    playerCheckData.FilterDatas[filter.Id] = checkData;
                }

                result.PlayerDatas.Add(playerCheckData);
            }

            return result;
        }

        /// <summary>
        /// With IsStreetsOR, the first street alone that gives the case, else the first that gives
        /// the opportunity.
        /// </summary>
        private static CheckFilterData Check(Hand hand, PlayerInHand player, Filter filter, Lazy<HandAnylizerHs> analyzer)
        {
            var streets = filter.Streets.OrderBy(x => x.Street).ToList();
            if (!filter.IsStreetsOR || streets.Count < 2)
                return Check(hand, player, filter, analyzer, streets);

            var results = streets.Select(x => Check(hand, player, filter, analyzer, new List<StreetFilterOptions> { x })).ToList();
            return results.FirstOrDefault(x => x.HitCaseOpp.Case) ?? results.FirstOrDefault(x => x.HitCaseOpp.Opp) ?? results[0];
        }

        private static CheckFilterData Check(Hand hand, PlayerInHand player, Filter filter, Lazy<HandAnylizerHs> analyzer, List<StreetFilterOptions> streets)
        {
            var checkData = new CheckFilterData { Hand = hand, PlayerInHand = player, Filter = filter };

            if (!HandOptionsMatch(hand, player, filter))
                return checkData;
            var handStrength = HandStrengthMatches(player, filter, analyzer);
            if (!handStrength.Opp)
                return checkData;

            var hitStreet = streets.LastOrDefault(x => x.ActionRows.Any(r => r.Actions.Any(a => a.IsPlayersAction)));
            var villains = new Dictionary<int, string>();

            if (hitStreet == null)
            {
                checkData.HitCaseOpp.Opp = true;
                checkData.HitCaseOpp.Case = handStrength.Case && streets.All(x => StreetMatches(hand, player, x, villains));
                checkData.HitCaseOpp.Hit = checkData.HitCaseOpp.Case;
                return checkData;
            }

            if (!streets.TakeWhile(x => x != hitStreet).All(x => StreetMatches(hand, player, x, villains)))
                return checkData;

            var streetData = hand.GetStreetData(hitStreet.Street);
            if (streetData == null || !StreetDetailsMatch(hand, hitStreet))
                return checkData;

            foreach (var row in hitStreet.ActionRows)
            {
                var hitIndex = row.Actions.FindLastIndex(x => x.IsPlayersAction);
                if (hitIndex < 0) continue;

                var rowVillains = new Dictionary<int, string>(villains);
                var next = MatchActions(hand, player, streetData.Actions, 0, row.Actions, 0, hitIndex, rowVillains);
                if (next < 0) continue;

                var actionIndex = streetData.Actions.FindIndex(next, x => x.Nickname == player.Nickname);
                if (actionIndex < 0) continue;

                var action = streetData.Actions[actionIndex];
                var hitAction = row.Actions[hitIndex];
                if (!ActionMatches(hitAction, action, hand, rowVillains, false)) continue;

                var isCase = handStrength.Case && ActionMatches(hitAction, action, hand, rowVillains, true)
                             && MatchActions(hand, player, streetData.Actions, actionIndex + 1, row.Actions, hitIndex + 1, row.Actions.Count, rowVillains) >= 0
                             && streets.SkipWhile(x => x != hitStreet).Skip(1).All(x => StreetMatches(hand, player, x, rowVillains));

                // The first row that gives an opportunity describes the hit, unless a later one
                // gives the case.
                if (!checkData.HitCaseOpp.Opp || isCase)
                    SetHit(checkData, hand, player, action, hitAction, hitStreet.Street);

                checkData.HitCaseOpp.Opp = true;
                checkData.HitCaseOpp.Hit = true;
                if (isCase)
                {
                    checkData.HitCaseOpp.Case = true;
                    break;
                }
            }

            return checkData;
        }

        private static void SetHit(CheckFilterData checkData, Hand hand, PlayerInHand player, ActionInHand action, ActionInFilter hitAction, Streets hitStreet)
        {
            var actions = hand.GetAllActions().ToList();
            var after = actions.Skip(actions.IndexOf(action) + 1).ToList();

            checkData.HitedAction = action;
            checkData.LastHerosActionTypeInFilter = hitAction.Type;
            checkData.IsPreflopFilter = hitStreet == Streets.Preflop;
            checkData.NextHerosAction = after.FirstOrDefault(x => x.Nickname == player.Nickname);
            checkData.NextVillainsAction = after.FirstOrDefault(x => x.Nickname != player.Nickname);
            checkData.AmountWon = Divide(player.AmountWonInHand, hand.BBAmount);
        }

        /// <summary>
        /// Whether some row of the street matches, and the street's details.
        /// </summary>
        private static bool StreetMatches(Hand hand, PlayerInHand player, StreetFilterOptions street, Dictionary<int, string> villains)
        {
            if (!StreetDetailsMatch(hand, street))
                return false;

            var rows = street.ActionRows.Where(x => x.Actions.Count > 0).ToList();
            if (rows.Count == 0)
                return true;

            var streetData = hand.GetStreetData(street.Street);
            if (streetData == null)
                return false;

            foreach (var row in rows)
            {
                var rowVillains = new Dictionary<int, string>(villains);
                if (MatchActions(hand, player, streetData.Actions, 0, row.Actions, 0, row.Actions.Count, rowVillains) >= 0)
                {
                    foreach (var villain in rowVillains)
                        villains[villain.Key] = villain.Value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Players at the start of the street and the pot then, in big blinds.
        /// </summary>
        private static bool StreetDetailsMatch(Hand hand, StreetFilterOptions street)
        {
            var details = street.StreetDetails;
            if (details == null || details.InitialPlayersCountRange == null && details.InitialPotRange == null)
                return true;

            var streetData = hand.GetStreetData(street.Street);
            if (streetData == null || streetData.Actions.Count == 0)
                return false;

            return (details.InitialPlayersCountRange == null || details.InitialPlayersCountRange.Contains(hand.GetPlayersOnStreet(street.Street).Count))
                   && (details.InitialPotRange == null || details.InitialPotRange.Contains(Divide(streetData.Actions[0].PotBeforeAction, hand.BBAmount)));
        }

        /// <summary>
        /// Matches the filter actions from..to-1 with the hand's actions of a street from
        /// handIndex on. Returns the index after the last hand action matched, or -1.
        /// </summary>
        private static int MatchActions(Hand hand, PlayerInHand player, List<ActionInHand> actions, int handIndex, List<ActionInFilter> filterActions, int from, int to,
            Dictionary<int, string> villains)
        {
            for (var i = from; i < to; i++)
            {
                var filterAction = filterActions[i];
                while (true)
                {
                    if (handIndex >= actions.Count)
                        return -1;

                    var action = actions[handIndex++];
                    var isPlayers = action.Nickname == player.Nickname;

                    if (filterAction.IsPlayersAction)
                    {
                        if (!isPlayers) continue;
                        if (!ActionMatches(filterAction, action, hand, villains, true)) return -1;
                        break;
                    }

                    if (isPlayers) return -1;
                    if (ActionMatches(filterAction, action, hand, villains, true)) break;
                }
            }

            return handIndex;
        }

        /// <summary>
        /// The position, the villain's identity and the parameters; with withAction also the type
        /// and the parameters about the action's size. A matched villain action binds its
        /// PlayerId to the villain.
        /// </summary>
        private static bool ActionMatches(ActionInFilter filterAction, ActionInHand action, Hand hand, Dictionary<int, string> villains, bool withAction)
        {
            if (withAction && filterAction.Type != ActionTypes.None && filterAction.Type != action.Type)
                return false;
            if ((action.Player.Position & filterAction.Positions) == 0)
                return false;
            if (!StatRangesMatch(filterAction, action, hand))
                return false;

            var isBoundVillain = filterAction.IsVillainsAction && filterAction.PlayerId != 0;
            if (isBoundVillain && villains.TryGetValue(filterAction.PlayerId, out var nickname) && nickname != action.Nickname)
                return false;

            foreach (var par in filterAction.Pars)
            {
                if (!withAction && SizeParameters.Contains(par.Key)) continue;
                if (!ParameterMatches(par.Key, par.Value, action, hand)) return false;
            }

            if (isBoundVillain)
                villains[filterAction.PlayerId] = action.Nickname;
            return true;
        }

        private static bool ParameterMatches(ActionParameters par, double value, ActionInHand action, Hand hand)
        {
            var street = hand.GetStreetData(action.Street).Actions;
            var index = street.IndexOf(action);
            var initialPot = street[0].PotBeforeAction;
            var flag = value != 0;
            double metric;

            switch (par)
            {
                case ActionParameters.AmountInBBLeft:
                case ActionParameters.AmountInBBRight:
                    metric = Divide(action.Amount, hand.BBAmount);
                    break;
                case ActionParameters.AmountToPotLeft:
                case ActionParameters.AmountToPotRight:
                    metric = action.AmountToPot;
                    break;
                case ActionParameters.AmountToInitialPotLeft:
                case ActionParameters.AmountToInitialPotRight:
                    metric = Divide(action.Amount, initialPot);
                    break;
                case ActionParameters.AmountInMLeft:
                case ActionParameters.AmountInMRight:
                    metric = Divide(action.Amount, hand.M);
                    break;
                case ActionParameters.AmountToPrevActionLeft:
                case ActionParameters.AmountToPrevActionRight:
                    metric = action.AmountToPrevAction;
                    break;
                case ActionParameters.PotBeforeActionLeft:
                case ActionParameters.PotBeforeActionRight:
                    metric = Divide(action.PotBeforeAction, hand.BBAmount);
                    break;
                case ActionParameters.StacksizeToInitPotLeft:
                case ActionParameters.StacksizeToInitPotRight:
                    metric = Divide(action.Stacksize, initialPot);
                    break;
                case ActionParameters.StacksizeInBBLeft:
                case ActionParameters.StacksizeInBBRight:
                    metric = Divide(action.Stacksize, hand.BBAmount);
                    break;
                case ActionParameters.StacksizeInMLeft:
                case ActionParameters.StacksizeInMRight:
                    metric = Divide(action.Stacksize, hand.M);
                    break;
                case ActionParameters.EffStacksizeInBBLeft:
                case ActionParameters.EffStacksizeInBBRight:
                    metric = action.EffStacksizeInBB;
                    break;
                case ActionParameters.EffStacksizeInMLeft:
                case ActionParameters.EffStacksizeInMRight:
                    metric = action.EffStacksizeInM;
                    break;
                case ActionParameters.EffStacksizeToInitPotLeft:
                case ActionParameters.EffStacksizeToInitPotRight:
                    metric = Divide(action.EffStacksize, initialPot);
                    break;
                case ActionParameters.EffStacksizeToPrevActionLeft:
                case ActionParameters.EffStacksizeToPrevActionRight:
                    metric = action.EffStacksizeToPrevAction;
                    break;
                case ActionParameters.EffStacksizeToPotLeft:
                case ActionParameters.EffStacksizeToPotRight:
                    metric = Divide(action.EffStacksize, action.PotBeforeAction);
                    break;
                case ActionParameters.BetSizeToEffStackLeft:
                case ActionParameters.BetSizeToEffStackRight:
                    metric = Divide(action.Amount, action.EffStacksize);
                    break;
                case ActionParameters.EffStacksizeAmongVpipedInBBLeft:
                case ActionParameters.EffStacksizeAmongVpipedInBBRight:
                    metric = Divide(EffStacksizeAmongVpiped(hand, action), hand.BBAmount);
                    break;
                case ActionParameters.EffStacksizeAmongVpipedInMLeft:
                case ActionParameters.EffStacksizeAmongVpipedInMRight:
                    metric = Divide(EffStacksizeAmongVpiped(hand, action), hand.M);
                    break;
                case ActionParameters.IsInPositionToEveryone:
                    return flag == action.VillainsLeftInHand.All(x => action.Player.Position.IsInPosition(hand.GetPlayer(x).Position, hand.ActivePlayersCount));
                case ActionParameters.IsOutOfPositionToEveryone:
                    return flag == action.VillainsLeftInHand.All(x => hand.GetPlayer(x).Position.IsInPosition(action.Player.Position, hand.ActivePlayersCount));
                case ActionParameters.IsInPositionPostflopToAllVpiped:
                    return flag == VpipedVillains(hand, action).All(x => action.Player.Position.IsInPosition(x.Player.Position, hand.ActivePlayersCount));
                case ActionParameters.IsOutOfPositionPostflopToAllVpiped:
                    return flag == VpipedVillains(hand, action).All(x => x.Player.Position.IsInPosition(action.Player.Position, hand.ActivePlayersCount));
                case ActionParameters.IsFirstNonFoldActionOnStreet:
                    return flag == (action.PreviousNonFoldAction == null);
                case ActionParameters.IsLastNonFoldActionOnStreet:
                    return flag == street.Skip(index + 1).All(x => x.Type == ActionTypes.Fold);
                case ActionParameters.IsFirstPlayersActionOnStreet:
                    return flag == street.Take(index).All(x => x.Nickname != action.Nickname);
                case ActionParameters.IsLastPlayersActionOnStreet:
                    return flag == street.Skip(index + 1).All(x => x.Nickname != action.Nickname);
                case ActionParameters.IsFirstRaiseOnStreet:
                    return flag == ((action.Type == ActionTypes.Raise || action.Type == ActionTypes.Bet) && NoRaiseBefore(street, index));
                case ActionParameters.IsFirstRaiseOnStreetPossible:
                    return flag == (action.IsRaisePossible && NoRaiseBefore(street, index));
                case ActionParameters.OnlyAllin:
                    return !flag || action.IsAlmostAllin;
                case ActionParameters.ExcludeAllin:
                    return !flag || !action.IsAlmostAllin;
                case ActionParameters.IsRaisePossible:
                    return flag == action.IsRaisePossible;
                case ActionParameters.IsRaiseNotAllinPossible:
                    return flag == (action.IsRaisePossible && action.PossibleRaiseAmountRange.Left < action.Stacksize);
                case ActionParameters.IsCallAllinPossible:
                    return flag == (action.AmountToCall > 0 && action.AmountToCall >= action.Stacksize);
                case ActionParameters.IsCallNotAllinPossible:
                    return flag == (action.AmountToCall > 0 && action.AmountToCall < action.Stacksize);
                case ActionParameters.IsReg:
                    return flag == action.Player.IsReg;
                case ActionParameters.IsFish:
                    return flag == !action.Player.IsReg;
                case ActionParameters.IsFishOrAtLeast2RegsLeft:
                    return flag == (!action.Player.IsReg || action.VillainsLeftInHand.Any(x => hand.GetPlayer(x).IsReg));
                case ActionParameters.ExcludeRegVsFish:
                    return !flag || !action.Player.IsReg || action.VillainsLeftInHand.All(x => hand.GetPlayer(x).IsReg);
                case ActionParameters.IsHeroByNickname:
                    return flag == (action.Nickname == hand.HeroPlayerByConfig?.Nickname);
                case ActionParameters.IsNotHeroByNickname:
                    return flag == (action.Nickname != hand.HeroPlayerByConfig?.Nickname);
                case ActionParameters.IsHeroLeftInHand:
                    return flag == (hand.HeroPlayerByConfig != null && (action.Nickname == hand.HeroPlayerByConfig.Nickname || action.VillainsLeftInHand.Contains(hand.HeroPlayerByConfig.Nickname)));
                default:
                    // PossibleCall/Raise/BetAmount…: the amounts the action could put in, in the
                    // unit of the name, reach the Left bound and start below the Right one.
                    var name = par.ToString();
                    var possible = name.StartsWith("PossibleCall") ? new Range(action.AmountToCall, action.AmountToCall)
                        : name.StartsWith("PossibleRaise") ? action.PossibleRaiseAmountRange : action.PossibleBetAmountRange;
                    var divisor = name.Contains("InBB") ? hand.BBAmount : name.Contains("InM") ? hand.M : name.Contains("ToInitialPot") ? initialPot
                        : name.Contains("ToPot") ? action.PotBeforeAction : action.PreviousNonFoldAction?.Amount ?? 0;
                    metric = Divide(LeftParameters.Contains(par) ? possible.Right : possible.Left, divisor);
                    break;
            }

            // Within a thousandth, as BetSizingHelper measures: 0.30 / 0.10 is a little under 3.
            return LeftParameters.Contains(par) ? metric >= value - 0.001 : metric <= value + 0.001;
        }

        /// <summary>
        /// The smaller of the actor's stack and the largest stack of the villains who called or
        /// raised preflop before him; his own stack when there is none.
        /// </summary>
        private static double EffStacksizeAmongVpiped(Hand hand, ActionInHand action)
        {
            var stacks = VpipedVillains(hand, action).Select(x => x.Stacksize - x.Amount).ToList();
            return stacks.Count == 0 ? action.Stacksize : Math.Min(action.Stacksize, stacks.Max());
        }

        private static bool NoRaiseBefore(List<ActionInHand> street, int index)
        {
            return street.Take(index).All(x => x.Type != ActionTypes.Raise && x.Type != ActionTypes.Bet);
        }

        private static bool HandOptionsMatch(Hand hand, PlayerInHand player, Filter filter)
        {
            var activePlayersCount = hand.Players.Count(x => !x.IsSittingOut);
            var hero = hand.HeroPlayerByConfig;
            var sb = hand.GetPlayer(Positions.SB);
            var bb = hand.GetPlayer(Positions.BB);

            foreach (var option in filter.HandOptions)
            {
                var value = option.Value;
                var flag = value != 0;
                bool matches;

                switch (option.Key)
                {
                    case HandOptionParameters.BBLeft:
                        matches = hand.BBAmount >= value;
                        break;
                    case HandOptionParameters.BBRight:
                    case HandOptionParameters.BBHiddenRight:
                        matches = hand.BBAmount <= value;
                        break;
                    case HandOptionParameters.ChipsumLeft:
                        matches = hand.Chipsum >= value;
                        break;
                    case HandOptionParameters.ChipsumRight:
                        matches = hand.Chipsum <= value;
                        break;
                    case HandOptionParameters.AnteLeft:
                        matches = hand.Ante >= value;
                        break;
                    case HandOptionParameters.AnteRight:
                        matches = hand.Ante <= value;
                        break;
                    case HandOptionParameters.PlayersInHandLeft:
                        matches = activePlayersCount >= value;
                        break;
                    case HandOptionParameters.PlayersInHandRight:
                        matches = activePlayersCount <= value;
                        break;
                    case HandOptionParameters.BuyInHiddenRight:
                        matches = !hand.IsTourney || (hand.TournamentInfo.BuyIn ?? 0) <= value;
                        break;
                    case HandOptionParameters.IsZoom:
                        matches = flag == hand.IsZoom;
                        break;
                    case HandOptionParameters.HeroOnBb:
                        matches = flag == (hero != null && hero.Position == Positions.BB);
                        break;
                    case HandOptionParameters.HeroOnSB:
                        matches = flag == (hero != null && hero.Position == Positions.SB);
                        break;
                    case HandOptionParameters.HeroOnSBOrBB:
                        matches = flag == (hero != null && (hero.Position == Positions.SB || hero.Position == Positions.BB));
                        break;
                    case HandOptionParameters.FishOnBB:
                        matches = flag == (bb != null && !bb.IsReg);
                        break;
                    case HandOptionParameters.FishOnSB:
                        matches = flag == (sb != null && !sb.IsReg);
                        break;
                    case HandOptionParameters.FishOnSBorBB:
                        matches = flag == (bb != null && !bb.IsReg || sb != null && !sb.IsReg);
                        break;
                    case HandOptionParameters.RegsOnBlinds:
                        matches = flag == (sb != null && sb.IsReg && bb != null && bb.IsReg);
                        break;
                    case HandOptionParameters.SomebodyPostedBlindsOutOfQueue:
                        matches = flag == hand.SomebodyPostedBbOutOfQueue;
                        break;
                    case HandOptionParameters.PlayersPosition:
                        matches = (player.Position & (Positions)(int)value) != 0;
                        break;
                    default:
                        matches = false;
                        break;
                }

                if (!matches)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The player's starting hand has to be in the filter's preflop range unless it is full;
        /// a hand-strength card then gives the case and opportunity of his known cards.
        /// </summary>
        private static CaseOpp HandStrengthMatches(PlayerInHand player, Filter filter, Lazy<HandAnylizerHs> analyzer)
        {
            var handStrength = filter.HandStregth;
            var inRange = handStrength == null || handStrength.PreflopRange == null || handStrength.IsFullPreflopRange
                          || player.IsCardsKnown && handStrength.PreflopRange[player.PocketCards.GetPreflopCellNmb()];
            if (!inRange || handStrength?.Card == null || handStrength.Card.IsEmpty)
                return new CaseOpp { Case = inRange, Opp = inRange };
            if (!player.IsCardsKnown)
                return new CaseOpp();

            return analyzer.Value.CheckHandForFilter(Proxies.GetValue(handStrength.Card, HandStrengthProxy.FromCard), player.Nickname);
        }

        /// <summary>
        /// The filter's board groups of ConfigBoardGroups whose board textures the hand's board
        /// has, on each street a group asks for.
        /// </summary>
        private static List<int> HitBoardGroups(Hand hand, Filter filter)
        {
            var board = new Board(hand.BoardCards);
            var mask = new HandHsMask
            {
                FlopBoardMask = board.IsEmptyOnStreet(Streets.Flop) ? 0 : BoardToMaskConverter.GetFlopMask(board),
                TurnBoardMask = board.IsEmptyOnStreet(Streets.Turn) ? 0 : BoardToMaskConverter.GetTurnMask(board),
                RiverBoardMask = board.IsEmptyOnStreet(Streets.River) ? 0 : BoardToMaskConverter.GetRiverMask(board)
            };

            return ConfigBoardGroups.I.BoardGroups
                .Where(x => filter.BoardGroupsIds.Contains(x.Id) && HandAnylizerHs.CompareBoard(
                    new HandStrengthCardCell { FlopBoardMask = x.FlopBoardMask, TurnBoardMask = x.TurnBoardMask, RiverBoardMask = x.RiverBoardMask }, mask))
                .Select(x => x.Id).ToList();
        }

        /// <summary>
        /// Each player the ranges are asked of, the actor or every villain left in the hand, has
        /// at least MinOpportuniesCount opportunities of each range's filter in the hand's game
        /// type, and its stat, in per cent, in the range.
        /// </summary>
        private static bool StatRangesMatch(ActionInFilter filterAction, ActionInHand action, Hand hand)
        {
            if (filterAction.StatRanges.Count == 0)
                return true;

            var players = filterAction.IsStatRangesAppliedToLeftVillains ? action.VillainsLeftInHand : new List<string> { action.Nickname };
            return players.All(nickname =>
            {
                var psd = Workflow.Get<PsdCache>().GetPsd(nickname.ToNicknameRoom(hand.Room));
                if (psd == null)
                    return false;

                lock (psd)
                    return filterAction.StatRanges.All(x =>
                    {
                        var stat = psd.FilterStatDatas.GetValue(PlayersStatisticsData.GetKey(x.FilterId, hand.GameTypeOption.Id))?.StatData;
                        var value = StatValueHelper.GetStatValue(stat?.Cases ?? 0, stat?.Opportunities ?? 0);
                        return value.Value != null && value.Opps >= x.MinOpportuniesCount && x.Range.Contains(value.Value.Value);
                    });
            });
        }

        /// <summary>
        /// The other players who called or raised preflop before the action, each by his last
        /// action before it.
        /// </summary>
        private static List<ActionInHand> VpipedVillains(Hand hand, ActionInHand action)
        {
            var before = hand.GetAllActions().TakeWhile(x => x != action).ToList();
            return before.Where(x => x.Street == Streets.Preflop && x.Nickname != action.Nickname && (x.Type == ActionTypes.Call || x.Type == ActionTypes.Raise || x.Type == ActionTypes.Bet))
                .Select(x => x.Nickname).Distinct().Select(x => before.Last(a => a.Nickname == x)).ToList();
        }

        private static double Divide(double value, double divisor)
        {
            return divisor == 0 ? 0 : value / divisor;
        }
    }
}
