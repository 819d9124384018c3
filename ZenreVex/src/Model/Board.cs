using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// The board cards of a hand in the order dealt, with the texture of the flop, the turn board
    /// (four cards) and the river board (five cards). "High" and "second" cards are the board's
    /// cards so far sorted by rank, highest first.
    /// </summary>
    public class Board
    {
        public readonly List<Card> Cards;

        public Board(List<Card> cards)
        {
            Cards = cards;
        }

        /// <summary>The board has not reached the street: fewer cards than the street's number.</summary>
        public bool IsEmptyOnStreet(Streets street)
        {
            return Cards.Count < (int)street;
        }

        #region Flop
        public Card FlopHighCard => Sorted(3).ElementAtOrDefault(0);
        public Card FlopSecondCard => Sorted(3).ElementAtOrDefault(1);
        public Card FlopThirdCard => Sorted(3).ElementAtOrDefault(2);

        public bool IsFlopXXX => RankPattern(3) == "3";

        /// <summary>
        /// Exactly two flop cards share a rank: rank1 is that rank and rank2 the third card's.
        /// </summary>
        public bool IsFlopPaired(out int rank1, out int rank2)
        {
            rank1 = 0;
            rank2 = 0;
            if (RankPattern(3) != "21")
                return false;

            var groups = Cards.Take(3).GroupBy(x => x.Rank).ToList();
            rank1 = groups.First(x => x.Count() == 2).Key;
            rank2 = groups.First(x => x.Count() == 1).Key;
            return true;
        }

        public bool IsFlop3f => MaxSuitCount(3) >= 3;
        public bool IsFlop2f => MaxSuitCount(3) == 2;

        /// <summary>Rank distance from the flop's high card to its second card.</summary>
        public int GapFlop1 => FlopHighCard.Rank - FlopSecondCard.Rank;
        /// <summary>Rank distance from the flop's second card to its third card.</summary>
        public int GapFlop2 => FlopSecondCard.Rank - FlopThirdCard.Rank;
        #endregion

        #region Turn
        public Card TurnCard => Cards.ElementAtOrDefault(3);
        public List<Card> TurnBoardCards => Cards.Take(4).ToList();
        public Card TurnHighCard => Sorted(4).ElementAtOrDefault(0);
        public Card TurnSecondCard => Sorted(4).ElementAtOrDefault(1);

        public bool IsTurnOverCard => TurnCard.Rank > Cards.Take(3).Max(x => x.Rank);

        public bool IsTurnBoard4f => MaxSuitCount(4) >= 4;
        public bool IsTurnBoard3f => MaxSuitCount(4) >= 3;
        public bool IsTurn2f => MaxSuitCount(4) == 2;
        public bool IsTurnBoardRainbow => Cards.Take(4).Select(x => x.Suit).Distinct().Count() == 4;

        public bool IsTurnBoard4s => HasRun(4, 4);
        public bool IsTurnBoardInARowWith1Gap => HasRunWith1Gap(4);

        /// <summary>
        /// The smallest rank distance between two different ranks of the turn board; 0 when all
        /// four cards have one rank.
        /// </summary>
        public int MinNonZeroGapTurn
        {
            get
            {
                var ranks = Cards.Take(4).Select(x => x.Rank).Distinct().OrderBy(x => x).ToList();
                if (ranks.Count < 2)
                    return 0;
                return Enumerable.Range(1, ranks.Count - 1).Min(i => ranks[i] - ranks[i - 1]);
            }
        }

        public bool IsTurnXXYZ => RankPattern(4) == "211";
        public bool IsTurnXXYY => RankPattern(4) == "22";
        public bool IsTurnXXXY => RankPattern(4) == "31";
        public bool IsTurnXXXX => RankPattern(4) == "4";
        #endregion

        #region River
        public Card RiverCard => Cards.ElementAtOrDefault(4);
        public Card RiverHighCard => Sorted(5).ElementAtOrDefault(0);
        public Card RiverSecondCard => Sorted(5).ElementAtOrDefault(1);

        public bool IsRiverOvercard => RiverCard.Rank > Cards.Take(4).Max(x => x.Rank);

        public bool IsRiverBoard5f => MaxSuitCount(5) >= 5;
        public bool IsRiverBoard4f => MaxSuitCount(5) >= 4;
        public bool IsRiverBoard3f => MaxSuitCount(5) >= 3;

        public bool IsRiver5s => HasRun(5, 5);
        public bool IsRiverBoard4s => HasRun(5, 4);
        public bool IsRiverBoardInARowWith1Gap => HasRunWith1Gap(5);

        public bool IsRiverXXYYZ => RankPattern(5) == "221";
        public bool IsRiverXXXYZ => RankPattern(5) == "311";
        public bool IsRiverXXXYY => RankPattern(5) == "32";
        public bool IsRiverXXXXY => RankPattern(5) == "41";
        #endregion

        private List<Card> Sorted(int count)
        {
            return Cards.Take(count).OrderByDescending(x => x.Rank).ToList();
        }

        /// <summary>How many of the first count cards share each rank, most first, e.g. "211".</summary>
        private string RankPattern(int count)
        {
            return string.Concat(Cards.Take(count).GroupBy(x => x.Rank).Select(x => x.Count()).OrderByDescending(x => x));
        }

        private int MaxSuitCount(int count)
        {
            return Cards.Take(count).GroupBy(x => x.Suit).Select(x => x.Count()).DefaultIfEmpty().Max();
        }

        /// <summary>The ranks of the first count cards, an ace also counting as 1.</summary>
        private HashSet<int> Ranks(int count)
        {
            var ranks = new HashSet<int>(Cards.Take(count).Select(x => x.Rank));
            if (ranks.Contains(14))
                ranks.Add(1);
            return ranks;
        }

        /// <summary>The first count cards hold length ranks in a row.</summary>
        private bool HasRun(int count, int length)
        {
            var ranks = Ranks(count);
            return ranks.Any(low => Enumerable.Range(low, length).All(ranks.Contains));
        }

        /// <summary>
        /// The first count cards hold four ranks spanning five, with one rank missing between them.
        /// </summary>
        private bool HasRunWith1Gap(int count)
        {
            var ranks = Ranks(count);
            return ranks.Any(low => ranks.Contains(low + 4) && Enumerable.Range(low + 1, 3).Count(ranks.Contains) == 2);
        }
    }
}
