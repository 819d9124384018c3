/*
 * Converts card suits to and from one-letter lowercase codes (c, d, h, s), parsing from either a
 * string or a char. The mappings are inverses, so ToSuits(ToAbbreviation(s)) returns s for each of
 * the four suits.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Poker
{
    public static class SuitsExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToAbbreviation(this Suits suit)
        {
            // Unhandled suit values throw NotImplementedException, unlike the parsers below, which
            // throw ArgumentException.
            switch (suit)
            {
                case Suits.Clubs:
                    return "c";
                case Suits.Diamonds:
                    return "d";
                case Suits.Hearts:
                    return "h";
                case Suits.Spades:
                    return "s";
                default:
                    throw new NotImplementedException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Suits ToSuits(this string abbreviation)
        {
            // Exact, case-sensitive match on a one-character string. Inputs such as "C", "clubs"
            // or "c " throw ArgumentException with a message quoting the input.
            switch (abbreviation)
            {
                case "c":
                    return Suits.Clubs;
                case "d":
                    return Suits.Diamonds;
                case "h":
                    return Suits.Hearts;
                case "s":
                    return Suits.Spades;
                default:
                    throw new ArgumentException(string.Format("Can't convert \"{0}\" to Suits", abbreviation));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Suits ToSuits(this char abbreviation)
        {
            // Same letters and error text as the string overload. Uppercase such as 'H' is
            // rejected.
            switch (abbreviation)
            {
                case 'c':
                    return Suits.Clubs;
                case 'd':
                    return Suits.Diamonds;
                case 'h':
                    return Suits.Hearts;
                case 's':
                    return Suits.Spades;
                default:
                    throw new ArgumentException(string.Format("Can't convert \"{0}\" to Suits", abbreviation));
            }
        }
    }
}
