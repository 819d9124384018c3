using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Poker
{
    /// <summary>
    /// Helpers for draw evaluation on card lists, rank lists and suit strings.
    /// </summary>
    public static class DrawEvaluateExtensions
    {
        /// <summary>The cards' suit letters in order, e.g. "hhd".</summary>
        public static string GetSuitStr(this List<Card> cards)
        {
            return string.Concat(cards.Select(x => x.Suit.ToAbbreviation()));
        }

        public static int CountOf(this string str, char c)
        {
            return str.Count(x => x == c);
        }

        /// <summary>All the cards have one suit.</summary>
        public static bool IsSuit(this List<Card> cards)
        {
            return cards.All(x => x.Suit == cards[0].Suit);
        }

        /// <summary>All the cards have one rank.</summary>
        public static bool IsPair(this List<Card> cards)
        {
            return cards.All(x => x.Rank == cards[0].Rank);
        }

        public static bool IsDistinct(this List<int> values)
        {
            return values.Distinct().Count() == values.Count;
        }

        /// <summary>Distinct values form a row with no hole, e.g. 5, 7, 6, 8.</summary>
        public static bool IsInARowForDistinct(this List<int> values)
        {
            return values.Max() - values.Min() == values.Count - 1;
        }

        public static void GetMinMax(this List<int> values, ref int min, ref int max)
        {
            min = values.Min();
            max = values.Max();
        }

        /// <summary>Every choice of count values from the list, each in list order.</summary>
        public static IEnumerable<List<int>> GetCombo(this List<int> values, int count)
        {
            if (count == 0)
            {
                yield return new List<int>();
                yield break;
            }

            for (int i = 0; i <= values.Count - count; i++)
            {
                foreach (var rest in values.Skip(i + 1).ToList().GetCombo(count - 1))
                {
                    rest.Insert(0, values[i]);
                    yield return rest;
                }
            }
        }
    }
}
