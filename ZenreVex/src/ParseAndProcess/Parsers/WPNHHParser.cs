using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess.Parsers
{
    /// <summary>
    /// Reads Winning Poker Network hand histories, whose player lines start with "Player ", and
    /// the winners' summary lines with "*Player ":
    /// <code>
    /// Game started at: 2026/12/14 18:30:05
    /// Game ID: 396049478 0.01/0.02 (PRR) Tulsa (Hold'em)
    /// Seat 6 is the button
    /// Seat 1: player1 (2.14).
    /// Player player1 has small blind (0.01)
    /// Player hero received card: [Ah]
    /// Player player3 raises (0.08)
    /// *** FLOP ***: [Jc 5h 2d]
    /// *** TURN ***: [Jc 5h 2d] [9s]
    /// ------ Summary ------
    /// Pot: 0.19. Rake 0.01
    /// *Player hero shows: One pair of Aces [Ah Kd]. Bets: 0.08. Collects: 0.18. Wins: 0.10.
    /// Game ended at: 2026/12/14 18:31:10
    /// </code>
    /// Amounts are what each action puts in, in dollars.
    /// </summary>
    public class WPNHHParser : IHHParser
    {
        /// <summary>
        /// Single-letter month, day and hour accept both padded and unpadded values.
        /// </summary>
        private const string DateFormat = "yyyy/M/d H:mm:ss";

        public bool CanParse(StringBuilder hh, List<string> strokes)
        {
            // Needs both of the first two lines, and the count check avoids indexing a one-line
            // text.
            return strokes.Count > 1 && strokes[0].StartsWith("Game started at:", StringComparison.Ordinal)
                                     && strokes[1].StartsWith("Game ID:", StringComparison.Ordinal);
        }

        public HandLightParseResult LightParse(StringBuilder hh, List<string> strokes)
        {
            return new HandLightParseResult
            {
                Room = Rooms.WinningPokerNetwork,
                DatePlayed = new StringReader(strokes[0]).SkipAfter(':').ReadDateTime(DateFormat),
                GameNumber = new StringReader(strokes[1]).ReadLong() ?? 0
            };
        }

        public HandParseResult Parse(StringBuilder hh, List<string> strokes)
        {
            var reader = new WPNStrokesReader(strokes);
            var result = reader.HandParseResult;
            result.Room = Rooms.WinningPokerNetwork;
            // Every hand is taken as dollars because the amounts carry no currency sign.
            result.Currency = Currencies.Dollar;

            while (reader.MoveNext())
            {
                var line = reader.CurrentStroke;
                var current = reader.Current;

                if (line.StartsWith("Game started at:", StringComparison.Ordinal))
                    result.DatePlayed = current.SkipAfter(':').ReadDateTime(DateFormat);
                else if (line.StartsWith("Game ID:", StringComparison.Ordinal))
                    ReadGameLine(current, result);
                else if (line.StartsWith("Seat ", StringComparison.Ordinal) && line.EndsWith(" is the button", StringComparison.Ordinal))
                    result.ButtonSeatNmb = current.ReadInt();
                else if (line.StartsWith("Seat ", StringComparison.Ordinal) && line.Contains(": "))
                    reader.ReadSeat(" (");
                else if (line.StartsWith("*** FLOP", StringComparison.Ordinal))
                    reader.StartStreet(Streets.Flop, StrokesReader.ReadCardsInLastBrackets(line));
                else if (line.StartsWith("*** TURN", StringComparison.Ordinal))
                    reader.StartStreet(Streets.Turn, StrokesReader.ReadCardsInLastBrackets(line));
                else if (line.StartsWith("*** RIVER", StringComparison.Ordinal))
                    reader.StartStreet(Streets.River, StrokesReader.ReadCardsInLastBrackets(line));
                else if (line.StartsWith("Pot:", StringComparison.Ordinal))
                    current.ReadRakeAfter("Rake");
                else if (line.StartsWith("Player ", StringComparison.Ordinal) || line.StartsWith("*Player ", StringComparison.Ordinal))
                    ReadPlayerLine(reader);
            }

            return result;
        }

        public IHHParser Clone()
        {
            return new WPNHHParser();
        }

        /// <summary>
        /// "Game ID: 396049478 0.01/0.02 (PRR) Tulsa (Hold'em)"
        /// </summary>
        private static void ReadGameLine(Parsers.StringReader current, HandParseResult result)
        {
            var line = current.Stroke;
            // Moves past the game number, so the blinds "0.01/0.02" are read next.
            current.ReadGameNumber();
            result.SBAmount = current.ReadDouble();
            result.BBAmount = current.SkipAfter('/').ReadDouble();
            // The name lies between the first ") " after the blinds and the last " (": "(PRR)
            // Tulsa (Hold'em)" gives "Tulsa". A missing ") " makes this 1, which the test below
            // rejects.
            var nameStart = line.IndexOf(") ", current.Index, StringComparison.Ordinal) + 2;
            var nameEnd = line.LastIndexOf(" (", StringComparison.Ordinal);
            if (nameStart > 1 && nameEnd > nameStart)
                result.TableName = line.Substring(nameStart, nameEnd - nameStart);
            // Omaha only when the line ends with "(Omaha)". Everything else counts as Hold'em.
            result.IsOmaha = line.EndsWith("(Omaha)", StringComparison.Ordinal);
        }

        private static void ReadPlayerLine(WPNStrokesReader reader)
        {
            var player = reader.ReadPlayer();
            if (player == null) return;
            // The reader leaves the cursor on the nickname it found.
            var current = reader.Current.Skip(player.Nickname.Length);
            // The rest starts after the nickname, for example " raises (0.08)".
            var rest = reader.CurrentStroke.Substring(current.Index);

            if (rest.StartsWith(" has small blind", StringComparison.Ordinal))
                reader.PostSmallBlind(player, current.ReadDouble());
            else if (rest.StartsWith(" has big blind", StringComparison.Ordinal) || rest.StartsWith(" posts ", StringComparison.Ordinal))
                reader.PostBigBlind(player, current.ReadDouble());
            else if (rest.StartsWith(" has ante", StringComparison.Ordinal))
                reader.PostAnte(player, current.ReadDouble());
            else if (rest.StartsWith(" received card: ", StringComparison.Ordinal))
            {
                // Each card arrives on its own line. The first one marks the hero and starts a new
                // list, and later ones append, so [Ah] then [Kd] gives Ah Kd.
                if (!player.IsHero)
                {
                    player.IsHero = true;
                    reader.HandParseResult.HeroName = player.Nickname;
                    player.PocketCards = new List<Card>();
                }
                player.PocketCards.AddRange(StrokesReader.ReadCardsInLastBrackets(rest));
            }
            else if (rest.StartsWith(" folds", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Fold, 0);
            else if (rest.StartsWith(" checks", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Check, 0);
            else if (rest.StartsWith(" calls ", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Call, current.ReadDouble());
            else if (rest.StartsWith(" bets ", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Bet, current.ReadDouble());
            else if (rest.StartsWith(" raises ", StringComparison.Ordinal))
                reader.AddAction(player, ActionTypes.Raise, current.ReadDouble());
            else if (rest.StartsWith(" allin ", StringComparison.Ordinal))
                reader.AddAction(player, null, current.ReadDouble(), true);
            else if (rest.StartsWith(" sitting out", StringComparison.Ordinal))
                player.IsSittingOut = true;
            else if (rest.Contains(" Collects: "))
            {
                // Only summary lines containing " Collects: " reach this point, so a show or muck
                // line without it is not read.
                if (rest.StartsWith(" shows", StringComparison.Ordinal) || rest.StartsWith(" mucks", StringComparison.Ordinal))
                {
                    player.ShowedCards = true;
                    player.PocketCards = StrokesReader.ReadCardsInLastBrackets(rest) ?? player.PocketCards;
                }
                // Adds the amount after " Collects: ", which is 0.18 in the example. "Wins" is not
                // read.
                player.PotWonAtSd += current.SkipAfter(" Collects: ").ReadDouble();
            }
        }
    }
}
