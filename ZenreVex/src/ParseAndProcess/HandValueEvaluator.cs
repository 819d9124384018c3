using System.Collections.Generic;
using System.Linq;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// Tells what a Hold'em hand makes with the board on a street. A hand whose best five cards
    /// are no better than the board's own (kickers aside) is Air; otherwise the made hand is
    /// named by where the hole cards meet the board.
    /// </summary>
    public static class HandValueEvaluator
    {
        private const int HighCard = 0, Pair = 1, TwoPair = 2, ThreeOfAKind = 3, StraightHand = 4,
            FlushHand = 5, FullHouseHand = 6, FourOfAKind = 7, StraightFlushHand = 8;

        public static HandValues GetHandValueMask(List<Card> pocketCards, Board board, Streets street)
        {
            var boardCards = board.Cards.Take((int)street).ToList();
            var made = GetMadeHand(pocketCards.Concat(boardCards).ToList());

            if (Compare(made, GetMadeHand(boardCards)) <= 0)
                return HandValues.Air;

            switch (made[0])
            {
                case StraightFlushHand: return HandValues.StraightFlush;
                case FourOfAKind: return HandValues.Quads;
                case FullHouseHand: return HandValues.FullHouse;
                case FlushHand: return HandValues.Flush;
                case StraightHand: return HandValues.Straight;
                case ThreeOfAKind:
                    return pocketCards.Count(x => x.Rank == made[1]) == 2 ? HandValues.Set : HandValues.Trips;
                case TwoPair:
                {
                    int high = made[1], low = made[2];
                    // Both hole cards pair the board: placed by the board ranks they pair.
                    if (pocketCards.Count(x => x.Rank == high) == 1 && pocketCards.Count(x => x.Rank == low) == 1)
                    {
                        var boardRanks = boardCards.Select(x => x.Rank).Distinct().OrderByDescending(x => x).ToList();
                        if (high == boardRanks[0] && low == boardRanks[1])
                            return HandValues.BestTwoPair;
                        return high == boardRanks[0] ? HandValues.MiddleTwoPair : HandValues.WorseTwoPair;
                    }

                    // Otherwise one pair is the board's alone, and the hand is named by its own.
                    return GetPairValue(pocketCards.Any(x => x.Rank == high) ? high : low, pocketCards, boardCards);
                }
                case Pair:
                    return GetPairValue(made[1], pocketCards, boardCards);
                default:
                    return HandValues.Air;
            }
        }

        private static HandValues GetPairValue(int rank, List<Card> pocketCards, List<Card> boardCards)
        {
            int top = boardCards.Max(x => x.Rank);
            int bottom = boardCards.Min(x => x.Rank);

            if (pocketCards.Count(x => x.Rank == rank) == 2)
            {
                if (rank > top) return HandValues.OverPair;
                return rank < bottom ? HandValues.PocketLowPair : HandValues.PocketMiddlePair;
            }

            if (rank == top) return HandValues.TopPair;
            return rank == bottom ? HandValues.LowPair : HandValues.MiddlePair;
        }

        /// <summary>
        /// The category of the best five of the cards followed by the ranks that make it, without
        /// kickers: e.g. two pair of kings and sevens is [TwoPair, 13, 7].
        /// </summary>
        private static List<int> GetMadeHand(List<Card> cards)
        {
            var flushSuit = cards.GroupBy(x => x.Suit).Where(x => x.Count() >= 5).Select(x => x.Key).Cast<Suits?>().FirstOrDefault();
            if (flushSuit != null)
            {
                int straightFlushTop = GetStraightTop(cards.Where(x => x.Suit == flushSuit).Select(x => x.Rank));
                if (straightFlushTop > 0)
                    return new List<int> { StraightFlushHand, straightFlushTop };
            }

            // Ranks by how many cards hold them, most first, then highest first.
            var groups = cards.GroupBy(x => x.Rank).Select(x => new { Rank = x.Key, Count = x.Count() })
                .OrderByDescending(x => x.Count).ThenByDescending(x => x.Rank).ToList();

            if (groups.Count > 0 && groups[0].Count == 4)
                return new List<int> { FourOfAKind, groups[0].Rank };

            if (groups.Count > 1 && groups[0].Count == 3 && groups[1].Count >= 2)
                return new List<int> { FullHouseHand, groups[0].Rank, groups.Skip(1).Where(x => x.Count >= 2).Max(x => x.Rank) };

            if (flushSuit != null)
            {
                var flush = cards.Where(x => x.Suit == flushSuit).Select(x => x.Rank).OrderByDescending(x => x).Take(5);
                return new[] { FlushHand }.Concat(flush).ToList();
            }

            int straightTop = GetStraightTop(cards.Select(x => x.Rank));
            if (straightTop > 0)
                return new List<int> { StraightHand, straightTop };

            if (groups.Count > 0 && groups[0].Count == 3)
                return new List<int> { ThreeOfAKind, groups[0].Rank };

            if (groups.Count > 1 && groups[0].Count == 2 && groups[1].Count == 2)
                return new List<int> { TwoPair, groups[0].Rank, groups[1].Rank };

            if (groups.Count > 0 && groups[0].Count == 2)
                return new List<int> { Pair, groups[0].Rank };

            return new List<int> { HighCard };
        }

        /// <summary>The top rank of the highest five ranks in a row, the ace also playing low; 0 for none.</summary>
        private static int GetStraightTop(IEnumerable<int> ranks)
        {
            var set = new HashSet<int>(ranks);
            if (set.Contains(14))
                set.Add(1);

            for (int top = 14; top >= 5; top--)
            {
                if (Enumerable.Range(top - 4, 5).All(set.Contains))
                    return top;
            }
            return 0;
        }

        private static int Compare(List<int> made1, List<int> made2)
        {
            for (int i = 0; i < made1.Count && i < made2.Count; i++)
            {
                if (made1[i] != made2[i])
                    return made1[i].CompareTo(made2[i]);
            }
            return made1.Count.CompareTo(made2.Count);
        }
    }
}
