using System;
using System.Collections.Generic;
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.Poker
{
    /// <summary>
    ///     Provides extension methods for poker cards and ranks
    /// </summary>
    public static class CardExtentions
    {
        /// <summary>
        ///     Getting numeric presentation value of card rank.
        /// </summary>
        /// <param name="rankAbbreviation">
        ///     Abbreviation of rank. Can be 2, 3, 4, 5, 6, 7, 8, 9, T, J, Q, K, A
        ///     where 2 is the minimum value and A - the highest value.
        /// </param>
        /// <returns>numeric presentation where 2 is the minimum value and A - the highest value.</returns>
        public static int ToCardRank(this string rankAbbreviation)
        {
            // Only single uppercase symbols are accepted, so "t", "10" or " 2" throw below.
            if (rankAbbreviation == "2")
                return 2;
            if (rankAbbreviation == "3")
                return 3;
            if (rankAbbreviation == "4")
                return 4;
            if (rankAbbreviation == "5")
                return 5;
            if (rankAbbreviation == "6")
                return 6;
            if (rankAbbreviation == "7")
                return 7;
            if (rankAbbreviation == "8")
                return 8;
            if (rankAbbreviation == "9")
                return 9;
            if (rankAbbreviation == "T")
                return 10;
            if (rankAbbreviation == "J")
                return 11;
            if (rankAbbreviation == "Q")
                return 12;
            if (rankAbbreviation == "K")
                return 13;
            if (rankAbbreviation == "A")
                return 14;

            // The exception message quotes the rejected input so the failing text can be traced.
            throw new ArgumentException(string.Format("Can't convert \"{0}\" to cards rank", rankAbbreviation));
        }

        /// <summary>
        ///     Getting numeric presentation value of card rank.
        /// </summary>
        /// <param name="abbreviationChar">
        ///     Abbreviation of rank. Can be 2, 3, 4, 5, 6, 7, 8, 9, T, J, Q, K, A
        ///     where 2 is the minimum value and A - the highest value.
        /// </param>
        /// <returns>numeric presentation where 2 is the minimum value and A - the highest value.</returns>
        public static int ToCardRank(this char abbreviationChar)
        {
            // Unlike the string overload, this never throws. Callers must treat 0 as "not a rank".
            switch (abbreviationChar)
            {
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    // Digit characters are consecutive in the character set, so for example '7' -
                    // '0' = 7.
                    return abbreviationChar - '0';
                case 'T':
                    return 10;
                case 'J':
                    return 11;
                case 'Q':
                    return 12;
                case 'K':
                    return 13;
                case 'A':
                    return 14;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Converts character to suit (c, h, s, d).
        /// </summary>
        /// <param name="suitChar">The character representation of suit.</param>
        /// <returns>
        /// Suit or null if char not defined.
        /// </returns>
        public static Suits? ToCardSuitOrNull(this char suitChar)
        {
            // Only lowercase letters are recognised, so 'C' or 'H' give null.
            switch (suitChar)
            {
                case 'c':
                    return Suits.Clubs;
                case 'h':
                    return Suits.Hearts;
                case 's':
                    return Suits.Spades;
                case 'd':
                    return Suits.Diamonds;
            }

            return null;
        }

        /// <summary>
        ///     Try read list of cards from string
        /// </summary>
        /// <param name="str">string</param>
        /// <returns>cards</returns>
        public static List<Card> GetCards(this string str)
        {
            var cards = new List<Card>();
            try
            {
                // Each card takes exactly two characters. An odd length makes Substring throw on
                // the last pair, which is rewrapped below. An empty string gives an empty list.
                for (int I = 0; I < str.Length; I += 2) cards.Add(new Card(str.Substring(I, 2)));
            }
            catch (Exception ex)
            {
                // Any failure, including from the Card constructor, becomes an ArgumentException
                // that keeps the original as its inner exception.
                throw new ArgumentException($"Can't read cards from \"{str}\"", ex);
            }

            return cards;
        }

        /// <summary>
        /// Try read list of cards from string and return null if failed
        /// </summary>
        /// <param name="str">string</param>
        /// <returns>cards</returns>
        public static List<Card> ReadCards(this string str)
        {
            // A failed read yields null even though TryReadCards leaves a partial list in result.
            List<Card> result = null;
            if (TryReadCards(str, out result))
                return result;

            return null;
        }

        /// <summary>
        /// Try read list of cards from string
        /// </summary>
        /// <param name="str">The string to try read</param>
        /// <param name="cards">The output cards</param>
        /// <returns><c>true</c> if list of cards is successfully extracted from string, else false</returns>
        public static bool TryReadCards(this string str, out List<Card> cards)
        {
            // The list is always created, so on failure it holds the cards read before the bad
            // one.
            cards = new List<Card>();

            var reader = new StringReader(str);

            // Reads Length/2 cards, so a trailing odd character is ignored rather than rejected.
            // For example, "AhKdx" gives two cards and returns true.
            for (int i = 0; i < str.Length / 2; i++)
            {
                Card curCard = reader.ReadCard();

                // The first unreadable card stops the read and returns false.
                if (curCard == null)
                    return false;

                cards.Add(curCard);
            }

            return true;
        }
    }
}
