using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Poker
{
    /// <summary>
    /// A player's hole cards.
    /// </summary>
    public class PocketCards
    {
        public readonly List<Card> ListCards;

        public PocketCards(List<Card> cards)
        {
            ListCards = cards;
        }

        /// <summary>
        /// The cell of the two cards in the 13x13 preflop grid, row * 13 + column, aces first:
        /// pairs on the diagonal, suited hands above it (row of the higher card), offsuit below.
        /// Hands of more than two cards have no cell and give 0.
        /// </summary>
        public int GetPreflopCellNmb()
        {
            if (ListCards.Count != 2) return 0;
            int high = 14 - ListCards.Max(x => x.Rank), low = 14 - ListCards.Min(x => x.Rank);
            return ListCards[0].Suit == ListCards[1].Suit ? high * 13 + low : low * 13 + high;
        }

        public override string ToString()
        {
            return string.Concat(ListCards);
        }
    }
}
