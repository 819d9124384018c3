using System;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
    /// <summary>
    ///     Street Extensions
    /// </summary>
    public static class StreetsExtensions
    {
        /// <summary>
        ///     Convert string to Street
        /// </summary>
        /// <param name="streetStr">string</param>
        /// <returns>street</returns>
        /// <exception cref="ArgumentException">Unknown string</exception>
        public static Streets ToStreet(this string streetStr)
        {
            // The match is case-sensitive, unlike ToPosition, so "pf" or "f" throw.
            switch (streetStr)
            {
                case "PF":
                    return Streets.Preflop;
                case "F":
                    return Streets.Flop;
                case "T":
                    return Streets.Turn;
                case "R":
                    return Streets.River;
                default:
                    // Empty or null input also lands here, with the text quoted in the message.
                    throw new ArgumentException($"Can't convert \"{streetStr}\" to Street");
            }
        }

        /// <summary>
        ///     Convert Street to short string
        /// </summary>
        /// <param name="street">Street</param>
        /// <returns>Short string</returns>
        /// <exception cref="NotImplementedException">Unknown street</exception>
        public static string ToShortAbbr(this Streets street)
        {
            // These codes round-trip exactly with ToStreet.
            switch (street)
            {
                case Streets.Preflop:
                    return "PF";
                case Streets.Flop:
                    return "F";
                case Streets.Turn:
                    return "T";
                case Streets.River:
                    return "R";
                default:
                    // Unknown values throw here, while ToLongAbbr returns null for the same input,
                    // so callers must handle both behaviours.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Return long street abbreviation (Preflop, Flop, Turn, River)
        /// </summary>
        /// <param name="street">street</param>
        /// <returns>abbreviation</returns>
        public static string ToLongAbbr(this Streets street)
        {
            switch (street)
            {
                case Streets.Preflop:
                    return "Preflop";
                case Streets.Flop:
                    return "Flop";
                case Streets.Turn:
                    return "Turn";
                case Streets.River:
                    return "River";
                default:
                    // Callers get null instead of an exception for undefined enum values.
                    return null;
            }
        }

        /// <summary>
        ///     Get the next Street
        /// </summary>
        /// <param name="street">The current street</param>
        /// <returns>The next street</returns>
        public static Streets? NextStreet(this Streets street)
        {
            // Streets run Preflop, Flop, Turn, River. Null marks the end of a hand rather than an
            // error.
            switch (street)
            {
                case Streets.Preflop:
                    return Streets.Flop;
                case Streets.Flop:
                    return Streets.Turn;
                case Streets.Turn:
                    return Streets.River;
                case Streets.River:
                    // The river has no following street. Callers must check for null before
                    // advancing.
                    return null;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        ///     Convert street to hand stage enum value
        /// </summary>
        /// <param name="street">street</param>
        /// <returns>hand stage</returns>
        public static HandStage ToHandStage(this Streets street)
        {
            // Every street other than Preflop, including undefined values, maps to Postflop.
            return street == Streets.Preflop ? HandStage.Preflop : HandStage.Postflop;
        }
    }
}
