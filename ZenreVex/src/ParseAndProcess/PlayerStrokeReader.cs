/*
 * Wraps a StringReader bound to one parsed player as a fluent chain. Each call reads or skips text
 * at the reader's current position, stores the value on the player or on the hand result, and
 * returns the same instance. Calls therefore have to follow the order in which values appear in
 * the stroke.
 */
using System;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class PlayerStrokeReader
    {
        private readonly StringReader _reader;

        public readonly PlayerParsedData Player;

        public StringReader Reader
        {
            get
            {
                return _reader;
            }
        }

        public PlayerStrokeReader Skip(int count)
        {
            _reader.Skip(count);
            return this;
        }

        public PlayerStrokeReader ReadDouble(Action<double> action)
        {
            action(_reader.ReadDouble());
            return this;
        }

        public PlayerStrokeReader ReadCard(Action<Card> action)
        {
            action(_reader.ReadCard());
            return this;
        }

        public PlayerStrokeReader MoveAfter(string s)
        {
            _reader.SkipAfter(s);
            return this;
        }

        /// <summary>
        /// Moves past s, reads the amount there and adds it to the player's running total, so
        /// several pots won at showdown add up.
        /// </summary>
        public PlayerStrokeReader ReadPotWonAtSdAfter(string s)
        {
            Player.PotWonAtSd = Player.PotWonAtSd + MoveAfter(s).Reader.ReadDouble();
            return this;
        }

        public PlayerStrokeReader ReadPotWonAtSd()
        {
            Player.PotWonAtSd = Player.PotWonAtSd + Reader.ReadDouble();
            return this;
        }

        /// <summary>
        /// Blind amounts go on the hand result, so a later read overwrites an earlier one; the
        /// player is also flagged as the poster.
        /// </summary>
        public PlayerStrokeReader ReadBBAmount()
        {
            _reader.HandParseResult.BBAmount = Reader.ReadDouble();
            Player.PostedBigBlind = true;
            return this;
        }

        public PlayerStrokeReader ReadSBAmount()
        {
            _reader.HandParseResult.SBAmount = Reader.ReadDouble();
            Player.PostedSmallBlind = true;
            return this;
        }

        /// <summary>
        /// The ante is stored only on the hand, and no player flag is set.
        /// </summary>
        public PlayerStrokeReader ReadAnte()
        {
            _reader.HandParseResult.Ante = Reader.ReadDouble();
            return this;
        }

        public PlayerStrokeReader ReadReturnedBet()
        {
            Player.ReturnedBet = Reader.ReadDouble();
            return this;
        }

        /// <summary>
        /// Reading a finishing place also marks the player as having left the tournament.
        /// </summary>
        public PlayerStrokeReader ReadTournamentPlace()
        {
            Player.TournamentInfo.Place = _reader.ReadInt();
            Player.TournamentInfo.LeftTournament = true;
            return this;
        }

        public PlayerStrokeReader ReadPrize()
        {
            Player.TournamentInfo.AddPrize(_reader.ReadDouble());
            return this;
        }

        public PlayerStrokeReader ReadBounty()
        {
            Player.TournamentInfo.AddBounty(_reader.ReadDouble());
            return this;
        }

        /// <summary>
        /// Shows the underlying reader's text and position, which helps with debugging.
        /// </summary>
        public override string ToString()
        {
            return _reader.ToString();
        }
    }
}
