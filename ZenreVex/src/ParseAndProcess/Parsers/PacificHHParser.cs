using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess.Parsers
{
    /// <summary>
    /// Reads Pacific hand histories:
    /// <code>
    /// #Game No : 1234567890
    /// ***** 888poker Hand History for Game 1234567890 *****
    /// $0.05/$0.10 Blinds No Limit Holdem - *** 14 12 2026 18:30:05
    /// Table Oslo 6 Max (Real Money)
    /// Seat 3 is the button
    /// Seat 1: Alice ( $10 )
    /// Alice posts small blind [$0.05]
    /// ** Dealing down cards **
    /// Dealt to Hero [ Ah, Kd ]
    /// Bob raises [$0.30]
    /// ** Dealing flop ** [ 2h, 7d, Kc ]
    /// ** Summary **
    /// Hero collected [ $5.60 ]
    /// </code>
    /// Amounts are what each action puts in. Tournaments name themselves on a line
    /// "Tournament #123 $10 + $1 - Table #5 9 Max (Real Money)".
    /// </summary>
    public class PacificHHParser : IHHParser
    {
        /// <summary>
        /// Marks the title line and serves as the anchor before the game number.
        /// </summary>
        private const string HistoryMark = "888poker Hand History for Game";

        /// <summary>
        /// Only the first three lines are checked. Either the title or the "#Game No :" line
        /// identifies the format.
        /// </summary>
        public bool CanParse(StringBuilder hh, List<string> strokes)
        {
            return strokes.Take(3).Any(x => x.Contains(HistoryMark) || x.StartsWith("#Game No :", StringComparison.Ordinal));
        }

        public HandLightParseResult LightParse(StringBuilder hh, List<string> strokes)
        {
            var result = new HandLightParseResult { Room = Rooms.Pacific };
            // Scans at most five lines, so the date and tournament lines must appear early to be
            // seen.
            foreach (var stroke in strokes.Take(5))
            {
                var reader = new StringReader(stroke);
                if (stroke.Contains(HistoryMark))
                    result.GameNumber = reader.SkipAfter(HistoryMark).ReadLong() ?? 0;
                else if (stroke.Contains(" Blinds "))
                    result.DatePlayed = reader.SkipAfter("*** ").ReadDateTime("dd MM yyyy HH:mm:ss");
                else if (stroke.StartsWith("Tournament #", StringComparison.Ordinal))
                    result.IsTourney = true;
            }
            return result;
        }

        public HandParseResult Parse(StringBuilder hh, List<string> strokes)
        {
            var reader = new PacificStrokesReader(strokes);
            var result = reader.HandParseResult;
            result.Room = Rooms.Pacific;

            // Branch order matters. The button line also starts with "Seat ", so it is tested
            // before seat lines. Any line matching nothing goes to ReadPlayerLine.
            while (reader.MoveNext())
            {
                var line = reader.CurrentStroke;
                var current = reader.Current;

                if (line.Contains(HistoryMark))
                    result.GameNumber = current.SkipAfter(HistoryMark).ReadLong() ?? 0;
                else if (line.StartsWith("#Game No :", StringComparison.Ordinal))
                    result.GameNumber = current.ReadLong() ?? 0;
                else if (line.Contains(" Blinds ") && line.Contains(" - *** "))
                    ReadGameLine(current, result);
                else if (line.StartsWith("Tournament #", StringComparison.Ordinal))
                    ReadTournamentLine(current, result);
                else if (line.StartsWith("Table ", StringComparison.Ordinal))
                    ReadTableLine(line, result);
                else if (line.StartsWith("Seat ", StringComparison.Ordinal) && line.EndsWith(" is the button", StringComparison.Ordinal))
                    result.ButtonSeatNmb = current.ReadInt();
                else if (line.StartsWith("Seat ", StringComparison.Ordinal) && line.Contains(": "))
                    reader.ReadSeat(" ( ");
                else if (line.StartsWith("** Dealing down cards", StringComparison.Ordinal))
                    reader.StartStreet(Streets.Preflop);
                else if (line.StartsWith("** Dealing flop", StringComparison.Ordinal))
                    reader.StartStreet(Streets.Flop, StrokesReader.ReadCardsInLastBrackets(line));
                else if (line.StartsWith("** Dealing turn", StringComparison.Ordinal))
                    reader.StartStreet(Streets.Turn, StrokesReader.ReadCardsInLastBrackets(line));
                else if (line.StartsWith("** Dealing river", StringComparison.Ordinal))
                    reader.StartStreet(Streets.River, StrokesReader.ReadCardsInLastBrackets(line));
                else if (line.StartsWith("Dealt to ", StringComparison.Ordinal))
                    current.Skip("Dealt to ".Length).ReadHeroPlayer(reader.PlayersSorted).PocketCards = StrokesReader.ReadCardsInLastBrackets(line);
                else
                    ReadPlayerLine(reader);
            }

            return result;
        }

        public IHHParser Clone()
        {
            return new PacificHHParser();
        }

        /// <summary>
        /// "$0.05/$0.10 Blinds No Limit Holdem - *** 14 12 2026 18:30:05"
        /// </summary>
        private static void ReadGameLine(StringReader current, HandParseResult result)
        {
            var line = current.Stroke;
            // Reads the line left to right: currency, then the small blind, then the big blind
            // after '/'. "$0.05/$0.10" gives 0.05 and 0.10.
            result.Currency = current.ReadCurrencyFromStart();
            result.SBAmount = current.ReadDouble();
            result.BBAmount = current.SkipAfter('/').ReadDouble();
            result.IsOmaha = line.Contains(" Omaha");
            // A No Limit line leaves both IsLimit and IsPotLimit false.
            result.IsLimit = line.Contains(" Fixed Limit ");
            result.IsPotLimit = line.Contains(" Pot Limit ");
            // The date follows " - *** " in day month year order.
            result.DatePlayed = current.SkipAfter(" - *** ").ReadDateTime("dd MM yyyy HH:mm:ss");
        }

        /// <summary>
        /// "Tournament #123456 $10 + $1 - Table #5 9 Max (Real Money)"
        /// </summary>
        private static void ReadTournamentLine(StringReader current, HandParseResult result)
        {
            result.TournamentInfo = new TournamentParsedData();
            current.ReadTournamentId().SkipSpaces().ReadTournamentCurrency().ReadBuyin();
            // The fee after '+' becomes the rake and is added to the buy-in. "$10 + $1" gives a
            // buy-in of 11 and a rake of 1.
            var rake = current.SkipAfter('+').SkipSpaces().ReadDouble();
            result.TournamentInfo.BuyIn += rake;
            result.TournamentInfo.Rake = rake;
            result.TableNumber = current.SkipAfter("Table #").ReadIntFromCurrent();
            // Joins the tournament id and table number with a space, for example "123456 5".
            result.TableName = result.TournamentInfo.TournamentId + " " + result.TableNumber;
            // The next number after the table number is the size, 9 in "9 Max".
            result.TableSize = current.ReadInt();
        }

        /// <summary>
        /// "Table Oslo 6 Max (Real Money)"
        /// </summary>
        private static void ReadTableLine(string line, HandParseResult result)
        {
            var maxIndex = line.IndexOf(" Max", StringComparison.Ordinal);
            // A line without " Max" is left unread.
            if (maxIndex == -1) return;
            var nameAndSize = line.Substring("Table ".Length, maxIndex - "Table ".Length);
            // The size is the last word before " Max", and everything before it is the name. This
            // keeps names with spaces: "Table Oslo 6 Max" gives "Oslo" and 6. A non-numeric size
            // makes int.Parse throw.
            var sizeStart = nameAndSize.LastIndexOf(' ');
            result.TableName = nameAndSize.Substring(0, sizeStart);
            result.TableSize = int.Parse(nameAndSize.Substring(sizeStart + 1));
        }

        private static void ReadPlayerLine(PacificStrokesReader reader)
        {
            var player = reader.ReadPlayer();
            if (player == null) return;
            // The rest starts right after the nickname, for example " raises [$0.30]".
            var rest = reader.CurrentStroke.Substring(reader.Current.Index);

            if (rest.StartsWith(" collected ", StringComparison.Ordinal))
                player.PotWonAtSd += reader.Current.ReadDouble();
            else if (rest.StartsWith(" shows ", StringComparison.Ordinal) || rest.StartsWith(" mucks ", StringComparison.Ordinal))
            {
                player.ShowedCards = true;
                // Keeps the earlier cards when the line has no brackets.
                player.PocketCards = StrokesReader.ReadCardsInLastBrackets(rest) ?? player.PocketCards;
            }
            else if (rest.StartsWith(" posts small blind", StringComparison.Ordinal))
                reader.PostSmallBlind(player, reader.Current.ReadDouble());
            else if (rest.StartsWith(" posts big blind", StringComparison.Ordinal))
                reader.PostBigBlind(player, reader.Current.ReadDouble());
            else if (rest.StartsWith(" posts ante", StringComparison.Ordinal))
                reader.PostAnte(player, reader.Current.ReadDouble());
            else if (rest.StartsWith(" folds", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Fold, 0);
            else if (rest.StartsWith(" checks", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Check, 0);
            else if (rest.StartsWith(" calls ", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Call, reader.Current.ReadDouble());
            else if (rest.StartsWith(" bets ", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Bet, reader.Current.ReadDouble());
            else if (rest.StartsWith(" raises ", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Raise, reader.Current.ReadDouble());
            else if (rest.StartsWith(" all-in ", StringComparison.Ordinal))
                reader.AddAction(player, null, reader.Current.ReadDouble(), true);
        }
    }
}
