using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// A parsed hand. FromHandHistory reads it with the parser of its room and processes it:
    /// positions, what every action faced, the action rows and the players' results.
    /// </summary>
    public class Hand
    {
        private static readonly IHHParser[] Parsers = { new PacificHHParser(), new WPNHHParser() };

        private readonly List<PlayerParsedData> _parsedPlayers;

        public string HH;
        public Rooms Room;
        public long GameNumber;
        public DateTime DatePlayed;
        public string TableName;
        public int TableSize;
        public int? ButtonSeatNmb;
        public Currencies Currency;
        public double SBAmount;
        public double BBAmount;
        public double Ante;
        public double Rake;
        public bool IsOmaha;
        public bool IsLimit;
        public bool IsPotLimit;
        public bool IsZoom;
        public bool IsCap;
        /// <summary>Null for a cash game.</summary>
        public TournamentInfo TournamentInfo;
        public string Heroname;
        public List<PlayerInHand> Players;
        public List<StreetData> StreetDatas;
        public GameTypeOption GameTypeOption;
        public int IdInDatabase;
        public bool IsDynamic;
        /// <summary>The hand is cut short of its end, so it has no results.</summary>
        public bool IsPartial;
        public bool IsInInitialState;

        public bool SomebodyPostedBbOutOfQueue;
        /// <summary>The position of the first player to raise preflop; none when nobody did.</summary>
        public Positions PositionOfFirstRaiser;
        public double TotalPot;

        /// <summary>The table window the hand is played in; zero for a hand not played live.</summary>
        public IntPtr TableHwnd;
        /// <summary>The title of the table window; null when it was not read.</summary>
        public string TableTitle;
        /// <summary>The side software message the hand was last built from; null for a hand read
        /// from a hand history alone.</summary>
        public Hud.DynamicMessagesSequence DynamicMessage;
        public Hud.SideSoftware SideSoftware;
        /// <summary>The first hand received live with its game number.</summary>
        public bool IsStartupDynamicHand;

        internal Hand(HandParseResult result, string hh)
        {
            HH = hh;
            Room = result.Room;
            GameNumber = result.GameNumber;
            DatePlayed = result.DatePlayed ?? DateTime.MinValue;
            TableName = result.TableName;
            TableSize = result.TableSize ?? result.PlayersParseData.Count;
            ButtonSeatNmb = result.ButtonSeatNmb;
            Currency = result.Currency ?? (result.TournamentInfo != null ? Currencies.Chips : Currencies.Undefined);
            SBAmount = result.SBAmount ?? 0;
            BBAmount = result.BBAmount ?? 0;
            Ante = result.Ante ?? 0;
            Rake = result.Rake ?? 0;
            IsOmaha = result.IsOmaha;
            IsLimit = result.IsLimit;
            IsPotLimit = result.IsPotLimit;
            IsZoom = result.IsZoom;
            IsCap = result.IsCap;
            Heroname = result.HeroName;
            StreetDatas = result.StreetDatas;
            _parsedPlayers = result.PlayersParseData.OrderBy(x => x.SeatNmb).ToList();
            if (result.TournamentInfo != null)
            {
                TournamentInfo = new TournamentInfo
                {
                    TournamentId = result.TournamentInfo.TournamentId ?? 0,
                    Room = Room,
                    Currency = result.TournamentInfo.Currency ?? Currencies.Chips,
                    BuyIn = result.TournamentInfo.BuyIn,
                    Rake = result.TournamentInfo.Rake,
                    IsLimit = IsLimit,
                    IsOmaha = IsOmaha,
                    TableSize = TableSize
                };
            }
            Players = _parsedPlayers.Select(x => new PlayerInHand
            {
                Nickname = x.Nickname,
                SeatNmb = x.SeatNmb,
                InitialStacksize = x.Stacksize,
                PocketCards = x.PocketCards?.Count > 0 ? new PocketCards(x.PocketCards) : null,
                IsHero = x.IsHero,
                IsSittingOut = x.IsSittingOut,
                PostedSmallBlind = x.PostedSmallBlind,
                PostedBigBlind = x.PostedBigBlind,
                TournamentInfo = x.TournamentInfo
            }).ToList();
        }

        public bool IsTourney => TournamentInfo != null;

        public PlayerInHand HeroPlayer => Players.FirstOrDefault(x => x.IsHero);

        /// <summary>The player named as the user's nickname in the hand's room; null when none
        /// is.</summary>
        public PlayerInHand HeroPlayerByConfig => GetPlayer(ConfigHeronames.I.GetHeroname(Room));

        /// <summary>The game type the hand is kept under; null until it is given an option.</summary>
        public GameType GameType => GameTypeOption?.GameType;

        public string HHString => HH;

        /// <summary>The hero when he sits the hand out.</summary>
        public PlayerInHand HeroPlayerSitOuted => Players.FirstOrDefault(x => x.IsHero && x.IsSittingOut);

        /// <summary>The player who acts first preflop: the highest position dealt in.</summary>
        public PlayerInHand FirstPlayerToAct => Players.Where(x => !x.IsSittingOut && x.Position != 0).OrderByDescending(x => x.Position).FirstOrDefault();

        public ActionInHand LastAction => GetAllActions().LastOrDefault();

        public bool IsLastActionHerosFold()
        {
            var lastAction = LastAction;
            return lastAction != null && lastAction.Type == ActionTypes.Fold && lastAction.Nickname == HeroPlayer?.Nickname;
        }

        public double FinalPotSizeInBB => BBAmount == 0 ? 0 : TotalPot / BBAmount;

        /// <summary>What one orbit costs: the blinds and every player's ante.</summary>
        public double M => SBAmount + BBAmount + Ante * Players.Count(x => !x.IsSittingOut);

        public List<Card> BoardCards => StreetDatas.SelectMany(x => x.Cards).ToList();

        /// <summary>The players dealt in.</summary>
        public int ActivePlayersCount => Players.Count(x => !x.IsSittingOut);

        /// <summary>The chips on the table when the hand began.</summary>
        public double Chipsum => Players.Sum(x => x.InitialStacksize);

        /// <summary>The players dealt in who have not folded so far.</summary>
        public int PlayersLeftCount => ActivePlayersCount - GetAllActions().Where(x => x.Type == ActionTypes.Fold).Select(x => x.Nickname).Distinct().Count();

        /// <summary>The players dealt in who keep chips for the next hand.</summary>
        public int EstimatedActivePlayersCountInNextHand => Players.Count(x => !x.IsSittingOut && x.EstimatedInitialStackInNextHand > 0);

        public PlayerInHand GetPlayer(string nickname)
        {
            return Players.FirstOrDefault(x => x.Nickname == nickname);
        }

        public PlayerInHand GetPlayer(Positions position)
        {
            return Players.FirstOrDefault(x => x.Position == position);
        }

        public StreetData GetStreetData(Streets street)
        {
            return StreetDatas.FirstOrDefault(x => x.Street == street);
        }

        public IEnumerable<ActionInHand> GetAllActions()
        {
            return StreetDatas.SelectMany(x => x.Actions);
        }

        /// <summary>
        /// The players still in the hand when the street began; null when the hand never got
        /// there.
        /// </summary>
        public List<PlayerInHand> GetPlayersOnStreet(Streets street)
        {
            if (GetStreetData(street) == null) return null;
            var folded = GetAllActions().Where(x => x.Street < street && x.Type == ActionTypes.Fold).Select(x => x.Nickname).ToList();
            return Players.Where(x => !x.IsSittingOut && !folded.Contains(x.Nickname)).ToList();
        }

        public void RemoveAllStreetDatas()
        {
            StreetDatas.Clear();
            IsPartial = true;
        }

        public void RemoveAllStreetDatasUntil(Streets street)
        {
            StreetDatas.RemoveAll(x => x.Street > street);
            IsPartial = true;
        }

        /// <summary>
        /// Drops every action after the given one.
        /// </summary>
        public void RemoveActionUntil(ActionInHand action)
        {
            var streetData = StreetDatas.First(x => x.Actions.Contains(action));
            streetData.Actions.RemoveRange(streetData.Actions.IndexOf(action) + 1, streetData.Actions.Count - streetData.Actions.IndexOf(action) - 1);
            StreetDatas.RemoveAll(x => x.Street > streetData.Street);
            IsPartial = true;
        }

        public static Hand FromHandHistory(string hh, List<string> strokes = null, IRegHelper regHelper = null, Rooms? room = null,
            bool isPartial = false, bool throwOnError = false)
        {
            return FromHandHistory(new StringBuilder(hh), strokes, regHelper, room, isPartial, throwOnError);
        }

        /// <summary>
        /// The processed hand, or null when no parser takes the text (or none of the given
        /// room) or, unless throwOnError, when reading it fails.
        /// </summary>
        public static Hand FromHandHistory(StringBuilder hh, List<string> strokes = null, IRegHelper regHelper = null, Rooms? room = null,
            bool isPartial = false, bool throwOnError = false)
        {
            var hand = Parse(hh, strokes, room, throwOnError);
            if (hand == null) return null;
            hand.IsPartial = isPartial;
            hand.Process(regHelper);
            return hand;
        }

        public static Hand FromHandHistoryUnprocessed(string hh)
        {
            return Parse(new StringBuilder(hh), null, null, false);
        }

        private static Hand Parse(StringBuilder hh, List<string> strokes, Rooms? room, bool throwOnError)
        {
            var text = hh.ToString();
            strokes = strokes ?? text.GetStrokes();
            var parser = Parsers.FirstOrDefault(x => x.CanParse(hh, strokes));
            if (parser == null) return null;
            try
            {
                var result = parser.Clone().Parse(hh, strokes);
                if (room != null && result.Room != room || result.PlayersParseData.Count == 0) return null;
                return new Hand(result, text);
            }
            catch (Exception) when (!throwOnError)
            {
                return null;
            }
        }

        /// <summary>
        /// Works out everything that follows from the players and the actions: positions, what
        /// each action faced, the action rows and, unless the hand is partial, the results.
        /// </summary>
        public void Process(IRegHelper regHelper)
        {
            var active = Players.Where(x => !x.IsSittingOut).ToList();
            SetPositions(active);
            SetStacksizes(active);
            foreach (var player in Players)
                player.IsReg = regHelper?.IsReg(player.Nickname, Room, GameTypeOption) ?? false;
            SomebodyPostedBbOutOfQueue = Players.Any(x => x.PostedBigBlind && x.Position != Positions.BB);
            PositionOfFirstRaiser = 0;

            var stacks = active.ToDictionary(x => x, x => x.InitialStacksize);
            var invested = active.ToDictionary(x => x, x => 0d);
            var streetBets = active.ToDictionary(x => x, x => 0d);
            var rows = active.ToDictionary(x => x, x => new Dictionary<Streets, string>());
            var folded = new HashSet<PlayerInHand>();
            foreach (var player in active)
            {
                var parsed = Parsed(player);
                stacks[player] -= parsed.PostedBlind + parsed.PostedAnte;
                invested[player] = parsed.PostedBlind + parsed.PostedAnte;
                streetBets[player] = parsed.PostedBlind;
                player.AlmostAllinStreet = null;
                player.LastActionStreet = Streets.Preflop;
            }

            foreach (var streetData in StreetDatas)
            {
                if (streetData.Street != Streets.Preflop)
                    foreach (var player in active) streetBets[player] = 0;
                var maxBet = streetBets.Values.DefaultIfEmpty().Max();
                var lastRaise = streetData.Street == Streets.Preflop ? BBAmount : 0;
                ActionInHand previousNonFold = null;
                var raises = 0;
                var calls = 0;

                foreach (var action in streetData.Actions)
                {
                    var player = GetPlayer(action.Nickname);
                    action.Player = player;
                    action.Street = streetData.Street;
                    var stack = stacks[player];
                    var pot = invested.Values.Sum();
                    var opponents = active.Where(x => x != player && !folded.Contains(x)).ToList();
                    action.PreviousNonFoldAction = previousNonFold;
                    action.VillainsLeftInHand = opponents.Select(x => x.Nickname).ToList();
                    action.PotBeforeAction = pot;
                    action.Stacksize = stack;
                    action.AmountToCall = Math.Min(Math.Max(maxBet - streetBets[player], 0), stack);
                    action.EffStacksize = Math.Min(stack, opponents.Select(x => stacks[x]).DefaultIfEmpty().Max());
                    action.EffStacksizeInBB = Divide(action.EffStacksize, BBAmount);
                    action.EffStacksizeInM = Divide(action.EffStacksize, M);
                    action.EffStacksizeToPrevAction = Divide(action.EffStacksize, previousNonFold?.Amount ?? 0);
                    action.AmountToPot = Divide(action.Amount, pot);
                    action.AmountEffInBB = Divide(Math.Min(action.Amount, action.EffStacksize), BBAmount);
                    action.AmountEffInM = Divide(Math.Min(action.Amount, action.EffStacksize), M);
                    action.AmountToPrevAction = Divide(action.Amount, previousNonFold?.Amount ?? 0);
                    action.IsAlmostAllin = action.IsAllin || stack > 0 && action.Amount >= 0.9 * stack;
                    action.IsRaisePossible = stack > action.AmountToCall && opponents.Any(x => stacks[x] > 0);
                    action.PossibleBetAmountRange = BetRange(streetData.Street, stack, pot);
                    action.PossibleRaiseAmountRange = RaiseRange(streetData.Street, stack, pot, action.AmountToCall, lastRaise);

                    if (streetData.Street == Streets.Preflop && !rows[player].ContainsKey(Streets.Preflop))
                        player.PreflopActionFacing = GetPreflopActionFacing(raises, calls);
                    rows[player][streetData.Street] = (rows[player].TryGetValue(streetData.Street, out var row) ? row : "") + ToLetter(action.Type);
                    player.LastActionStreet = streetData.Street;
                    if (action.IsAlmostAllin && player.AlmostAllinStreet == null)
                        player.AlmostAllinStreet = streetData.Street;

                    stacks[player] -= action.Amount;
                    invested[player] += action.Amount;
                    streetBets[player] += action.Amount;
                    if (action.Type == ActionTypes.Fold)
                        folded.Add(player);
                    else
                        previousNonFold = action;
                    if (action.Type == ActionTypes.Bet || action.Type == ActionTypes.Raise)
                    {
                        lastRaise = Math.Max(lastRaise, streetBets[player] - maxBet);
                        maxBet = Math.Max(maxBet, streetBets[player]);
                        raises++;
                        calls = 0;
                        if (streetData.Street == Streets.Preflop && PositionOfFirstRaiser == 0)
                            PositionOfFirstRaiser = player.Position;
                    }
                    else if (action.Type == ActionTypes.Call)
                        calls++;
                }
            }

            foreach (var player in active)
            {
                player.PreflopActionRow = ToRow<PreflopActionRows>(rows[player], Streets.Preflop);
                player.FlopActionRow = ToRow<PostflopActionRows>(rows[player], Streets.Flop);
                player.TurnActionRow = ToRow<PostflopActionRows>(rows[player], Streets.Turn);
                player.RiverActionRow = ToRow<PostflopActionRows>(rows[player], Streets.River);
                player.Invested = invested[player];
            }
            SetPositionOnFlop(active);
            SetTurns(active);

            TotalPot = invested.Values.Sum();
            if (!IsPartial)
                SetResults(active, invested, folded);
            SetEstimatedNextHand(active);
        }

        /// <summary>
        /// The initial stacks in big blinds and in M, effective ones, and who acts first preflop:
        /// the highest position, as preflop the positions act from the highest to the big blind.
        /// </summary>
        private void SetStacksizes(List<PlayerInHand> active)
        {
            var first = active.Where(x => x.Position != 0).OrderByDescending(x => x.Position).FirstOrDefault();
            foreach (var player in active)
            {
                var eff = Math.Min(player.InitialStacksize, active.Where(x => x != player).Select(x => x.InitialStacksize).DefaultIfEmpty().Max());
                var effAmongNext = Math.Min(player.InitialStacksize, active.Where(x => x.Position != 0 && x.Position < player.Position).Select(x => x.InitialStacksize).DefaultIfEmpty().Max());
                player.InitialStacksizeInBB = Divide(player.InitialStacksize, BBAmount).RoundDeviation();
                player.InitialStacksizeInM = Divide(player.InitialStacksize, M).RoundDeviation();
                player.EffInitialStacksizeInBB = Divide(eff, BBAmount).RoundDeviation();
                player.EffInitialStacksizeInM = Divide(eff, M).RoundDeviation();
                player.EffStackAmongNextPlayersInBB = Divide(effAmongNext, BBAmount).RoundDeviation();
                player.EffStackAmongNextPlayersInM = Divide(effAmongNext, M).RoundDeviation();
                player.IsFirstToActInHand = player == first;
            }
        }

        /// <summary>
        /// What the next hand is expected to be for each player: his stack after this one, and his
        /// position when the button moves to the first player after it who keeps chips.
        /// </summary>
        private void SetEstimatedNextHand(List<PlayerInHand> active)
        {
            foreach (var player in Players)
            {
                player.EstimatedInitialStackInNextHand = player.InitialStacksize + player.AmountWonInHand;
                player.EstimatedEffInitialStackInNextHand = 0;
                player.EstimatedPositionInNextHand = 0;
            }

            if (active.Count == 0) return;
            var button = ButtonSeatNmb ?? active.FirstOrDefault(x => x.PostedBigBlind)?.SeatNmb ?? active[0].SeatNmb;
            var next = active.Where(x => x.SeatNmb > button).Concat(active.Where(x => x.SeatNmb <= button))
                .Where(x => x.EstimatedInitialStackInNextHand > 0).ToList();
            foreach (var player in next)
                player.EstimatedEffInitialStackInNextHand = Math.Min(player.EstimatedInitialStackInNextHand,
                    next.Where(x => x != player).Select(x => x.EstimatedInitialStackInNextHand).DefaultIfEmpty().Max());

            var n = next.Count;
            if (n < 2) return;
            // next[0] gets the button; the seats after it count as in SetPositions.
            var afterButton = next.Skip(1).Concat(next.Take(1)).ToList();
            var smallBlindIndex = n >= 3 ? 1 : 0;
            for (var k = 0; k < n; k++)
                afterButton[k].EstimatedPositionInNextHand = (Positions)(1 << (((smallBlindIndex - k) % n + n) % n));
        }

        private PlayerParsedData Parsed(PlayerInHand player)
        {
            return _parsedPlayers.First(x => x.Nickname == player.Nickname);
        }

        /// <summary>
        /// Positions count back from the big blind: the seat after the button is the small
        /// blind, the next the big blind; heads-up the button is the small blind.
        /// </summary>
        private void SetPositions(List<PlayerInHand> active)
        {
            foreach (var player in Players) player.Position = 0;
            var n = active.Count;
            if (n < 2) return;
            var button = ButtonSeatNmb ?? active.FirstOrDefault(x => x.PostedBigBlind)?.SeatNmb ?? active[0].SeatNmb;
            var afterButton = active.Where(x => x.SeatNmb > button).Concat(active.Where(x => x.SeatNmb <= button)).ToList();
            var smallBlindIndex = n >= 3 ? 1 : 0;
            for (var k = 0; k < n; k++)
                afterButton[k].Position = (Positions)(1 << (((smallBlindIndex - k) % n + n) % n));
        }

        /// <summary>
        /// Of the players who saw the flop, the last to act after it is in position. Heads-up
        /// that is the small blind, who holds the button.
        /// </summary>
        private void SetPositionOnFlop(List<PlayerInHand> active)
        {
            var onFlop = GetPlayersOnStreet(Streets.Flop) ?? new List<PlayerInHand>();
            foreach (var player in active)
            {
                player.IsInPositionFlop = false;
                player.IsOutOfPositionFlop = false;
            }
            if (onFlop.Count < 2) return;
            var last = active.Count == 2
                ? onFlop.FirstOrDefault(x => x.Position == Positions.SB)
                : onFlop.OrderBy(x => PostflopOrder(x.Position)).Last();
            foreach (var player in onFlop)
            {
                player.IsInPositionFlop = player == last;
                player.IsOutOfPositionFlop = player != last;
            }
        }

        /// <summary>
        /// After the flop the small blind acts first, then the big blind, then the others from
        /// the first seat after the blinds to the button.
        /// </summary>
        private static int PostflopOrder(Positions position)
        {
            var index = position.GetPositionIndex();
            return index <= 1 ? 1 - index : 2 + (9 - index);
        }

        /// <summary>
        /// Who has folded, and after each action who acts next: the next player in turn who has
        /// neither folded nor gone all-in and has yet to act since the last bet or to match it;
        /// when the round is over, the first to act on the next street. Nobody when the hand is
        /// over or nobody is left to bet against.
        /// </summary>
        private void SetTurns(List<PlayerInHand> active)
        {
            foreach (var player in Players)
                player.IsFolded = false;

            var stacks = active.ToDictionary(x => x, x => x.InitialStacksize - Parsed(x).PostedBlind - Parsed(x).PostedAnte);
            var streetBets = active.ToDictionary(x => x, x => Parsed(x).PostedBlind);
            var folded = new HashSet<PlayerInHand>();
            // Heads-up the big blind acts first after the flop.
            var postflopOrder = active.Count == 2
                ? active.OrderBy(x => x.Position == Positions.BB ? 0 : 1).ToList()
                : active.OrderBy(x => PostflopOrder(x.Position)).ToList();

            foreach (var streetData in StreetDatas)
            {
                if (streetData.Street != Streets.Preflop)
                    foreach (var player in active) streetBets[player] = 0;
                var order = streetData.Street == Streets.Preflop ? active.OrderByDescending(x => x.Position).ToList() : postflopOrder;
                var maxBet = streetBets.Values.DefaultIfEmpty().Max();
                var actedSinceBet = new HashSet<PlayerInHand>();

                foreach (var action in streetData.Actions)
                {
                    var player = GetPlayer(action.Nickname);
                    stacks[player] -= action.Amount;
                    streetBets[player] += action.Amount;
                    if (action.Type == ActionTypes.Fold)
                    {
                        folded.Add(player);
                        player.IsFolded = true;
                    }
                    if (action.Type == ActionTypes.Bet || action.Type == ActionTypes.Raise)
                    {
                        maxBet = Math.Max(maxBet, streetBets[player]);
                        actedSinceBet.Clear();
                    }
                    actedSinceBet.Add(player);

                    var inHand = order.Where(x => !folded.Contains(x)).ToList();
                    var canAct = inHand.Where(x => stacks[x] > 0).ToList();
                    var toAct = canAct.Where(x => !actedSinceBet.Contains(x) || streetBets[x] < maxBet).ToList();
                    if (inHand.Count < 2)
                        action.NextPlayerToAct = null;
                    else if (toAct.Count > 0)
                        action.NextPlayerToAct = order.Skip(order.IndexOf(player) + 1).Concat(order).First(x => toAct.Contains(x));
                    else if (streetData.Street == Streets.River || canAct.Count < 2)
                        action.NextPlayerToAct = null;
                    else
                        action.NextPlayerToAct = postflopOrder.First(x => canAct.Contains(x));
                }
            }
        }

        /// <summary>
        /// The uncalled part of the largest bet goes back to its owner; then each player's result
        /// is what he collected and got back less what he put in.
        /// </summary>
        private void SetResults(List<PlayerInHand> active, Dictionary<PlayerInHand, double> invested, HashSet<PlayerInHand> folded)
        {
            var returned = active.ToDictionary(x => x, x => Parsed(x).ReturnedBet);
            if (active.Count > 1 && returned.Values.All(x => x == 0))
            {
                var ordered = active.OrderByDescending(x => invested[x]).ToList();
                returned[ordered[0]] = invested[ordered[0]] - invested[ordered[1]];
            }

            foreach (var player in active)
            {
                var parsed = Parsed(player);
                player.AmountWonInHand = parsed.PotWonAtSd + returned[player] - invested[player];
                player.IsWinner = parsed.PotWonAtSd > 0;
                player.WentToSd = parsed.ShowedCards && !folded.Contains(player);
                player.AmountWonFromHero = 0;
            }
            TotalPot = invested.Values.Sum() - returned.Values.Sum();

            var hero = HeroPlayer;
            if (hero == null || hero.IsSittingOut) return;
            var collected = active.Sum(x => Parsed(x).PotWonAtSd);
            foreach (var player in active.Where(x => x != hero))
            {
                if (player.IsWinner && !hero.IsWinner && collected > 0)
                    player.AmountWonFromHero = -hero.AmountWonInHand * Parsed(player).PotWonAtSd / collected;
                else if (hero.IsWinner && !player.IsWinner && collected > 0)
                    player.AmountWonFromHero = player.AmountWonInHand * Parsed(hero).PotWonAtSd / collected;
            }
        }

        private Range BetRange(Streets street, double stack, double pot)
        {
            if (IsLimit)
                return new Range(LimitBet(street), LimitBet(street));
            return new Range(Math.Min(BBAmount, stack), IsPotLimit ? Math.Min(pot, stack) : stack);
        }

        private Range RaiseRange(Streets street, double stack, double pot, double toCall, double lastRaise)
        {
            if (IsLimit)
                return new Range(toCall + LimitBet(street), toCall + LimitBet(street));
            var max = IsPotLimit ? Math.Min(toCall + pot + toCall, stack) : stack;
            return new Range(Math.Min(toCall + Math.Max(lastRaise, BBAmount), stack), max);
        }

        private double LimitBet(Streets street)
        {
            return street == Streets.Turn || street == Streets.River ? 2 * BBAmount : BBAmount;
        }

        private static PreflopActionFacing GetPreflopActionFacing(int raises, int calls)
        {
            if (raises == 0)
                return calls == 0 ? PreflopActionFacing.Unopened : calls == 1 ? PreflopActionFacing.OneLimper : PreflopActionFacing.TwoOrMoreLimpers;
            if (raises == 1)
                return calls == 0 ? PreflopActionFacing.OneRaise : calls == 1 ? PreflopActionFacing.RaiseAndOneCall : PreflopActionFacing.RaiseAndTwoOrMoreCalls;
            return raises == 2 && calls == 0 ? PreflopActionFacing.TwoRaises : PreflopActionFacing.Other;
        }

        private static string ToLetter(ActionTypes type)
        {
            switch (type)
            {
                case ActionTypes.Bet: return "B";
                case ActionTypes.Call: return "C";
                case ActionTypes.Raise: return "R";
                case ActionTypes.Check: return "X";
                default: return "F";
            }
        }

        /// <summary>
        /// The row of the player's first three actions on the street; None when he didn't act or
        /// the rows have no such sequence.
        /// </summary>
        private static T ToRow<T>(Dictionary<Streets, string> rows, Streets street) where T : struct, Enum
        {
            if (!rows.TryGetValue(street, out var row)) return default(T);
            row = row.Length > 3 ? row.Substring(0, 3) : row;
            return Enum.TryParse(row, out T result) ? result : default(T);
        }

        private static double Divide(double value, double divisor)
        {
            return divisor > 0 ? value / divisor : 0;
        }

        public override string ToString()
        {
            return $"{Room} #{GameNumber}";
        }
    }
}
