using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// Walks a hand history line by line and collects what the room parsers read into a
    /// HandParseResult: players, blinds, streets and actions.
    /// </summary>
    public class StrokesReader
    {
        private readonly List<string> _strokes;
        private int _strokeIndex = -1;
        private readonly Dictionary<PlayerParsedData, double> _streetBets = new Dictionary<PlayerParsedData, double>();

        public readonly HandParseResult HandParseResult;

        /// <summary>
        /// The players by nickname length, longest first, so that a nickname that begins another
        /// is tried after it.
        /// </summary>
        public readonly List<PlayerParsedData> PlayersSorted = new List<PlayerParsedData>();

        public StrokesReader(List<string> strokes, HandParseResult handParseResult)
        {
            _strokes = strokes;
            HandParseResult = handParseResult;
        }

        public StrokesReader(List<string> strokes)
            : this(strokes, new HandParseResult())
        {
        }

        /// <summary>
        /// A reader over the current line; null before the first MoveNext and after the last.
        /// </summary>
        public StringReader Current { get; private set; }

        public string CurrentStroke => Current?.Stroke;

        public bool MoveNext()
        {
            Current = ++_strokeIndex < _strokes.Count ? new StringReader(_strokes[_strokeIndex], HandParseResult) : null;
            return Current != null;
        }

        /// <summary>
        /// The seated player whose nickname stands at the cursor, with the cursor moved past it;
        /// null when there is none.
        /// </summary>
        public virtual PlayerParsedData ReadPlayer()
        {
            return Current.ReadPlayer(PlayersSorted);
        }

        /// <summary>
        /// Reads a seat line, "Seat 1: Alice ( $10 )": the seat number, the nickname up to the
        /// last stackStart and the stack after it.
        /// </summary>
        public void ReadSeat(string stackStart)
        {
            var line = CurrentStroke;
            var seat = Current.ReadInt() ?? 0;
            var nameStart = line.IndexOf(": ", StringComparison.Ordinal) + 2;
            var nameEnd = line.LastIndexOf(stackStart, StringComparison.Ordinal);
            if (nameEnd <= nameStart) return;
            var stack = Current.SkipTo(nameEnd).ReadDouble();
            AddPlayer(line.Substring(nameStart, nameEnd - nameStart), seat, stack);
        }

        /// <summary>
        /// The cards in the last brackets of the line, as "[Jc 5h 2d]" or "[ Ah, Kd ]"; null when
        /// the line has none.
        /// </summary>
        public static List<Card> ReadCardsInLastBrackets(string line)
        {
            var start = line.LastIndexOf('[');
            var end = line.LastIndexOf(']');
            if (start == -1 || end < start) return null;
            return line.Substring(start + 1, end - start - 1).Replace(",", "").Replace(" ", "").GetCards();
        }

        public PlayerParsedData AddPlayer(string nickname, int seatNmb, double stacksize)
        {
            var player = new PlayerParsedData { Nickname = nickname, SeatNmb = seatNmb, Stacksize = stacksize };
            HandParseResult.PlayersParseData.Add(player);
            PlayersSorted.Add(player);
            PlayersSorted.SortBy(x => -x.Nickname.Length);
            return player;
        }

        public void PostSmallBlind(PlayerParsedData player, double amount)
        {
            HandParseResult.SBAmount = HandParseResult.SBAmount ?? amount;
            player.PostedSmallBlind = true;
            PostBlind(player, amount);
        }

        public void PostBigBlind(PlayerParsedData player, double amount)
        {
            HandParseResult.BBAmount = HandParseResult.BBAmount ?? amount;
            player.PostedBigBlind = true;
            PostBlind(player, amount);
        }

        public void PostAnte(PlayerParsedData player, double amount)
        {
            HandParseResult.Ante = HandParseResult.Ante ?? amount;
            player.PostedAnte += amount;
        }

        private void PostBlind(PlayerParsedData player, double amount)
        {
            player.PostedBlind += amount;
            _streetBets[player] = StreetBet(player) + amount;
        }

        public void StartStreet(Streets street, IEnumerable<Card> cards = null)
        {
            // The preflop bets are the blinds, already counted; each later street starts at zero.
            if (street != Streets.Preflop)
                _streetBets.Clear();
            var streetData = new StreetData { Street = street };
            if (cards != null)
                streetData.Cards.AddRange(cards);
            HandParseResult.StreetDatas.Add(streetData);
        }

        /// <summary>
        /// Adds an action to the current street. An all-in is a bet, a raise or a call, as the
        /// bets before it make it.
        /// </summary>
        public void AddAction(PlayerParsedData player, ActionTypes? type, double amount, bool isAllin = false)
        {
            if (HandParseResult.StreetDatas.Count == 0)
                StartStreet(Streets.Preflop);
            var street = HandParseResult.StreetDatas.Last();
            var maxBet = _streetBets.Count == 0 ? 0 : _streetBets.Values.Max();
            var toCall = maxBet - StreetBet(player);
            var actionType = type ?? (toCall <= 0 ? (maxBet == 0 ? ActionTypes.Bet : ActionTypes.Raise)
                                                  : amount > toCall ? ActionTypes.Raise : ActionTypes.Call);
            _streetBets[player] = StreetBet(player) + amount;
            street.Actions.Add(new ActionInHand
            {
                Nickname = player.Nickname,
                Type = actionType,
                Street = street.Street,
                Amount = amount,
                IsAllin = isAllin
            });
        }

        private double StreetBet(PlayerParsedData player)
        {
            return _streetBets.TryGetValue(player, out var bet) ? bet : 0;
        }
    }
}
