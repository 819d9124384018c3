using System;

namespace ZenreVex.Poker
{
    /// <summary>
    /// A playing card: rank 2..14 (ace high) and suit, written as in hand histories, e.g. "Ah".
    /// </summary>
    public class Card
    {
        public readonly int Rank;
        public readonly Suits Suit;

        public Card(int rank, Suits suit)
        {
            Rank = rank;
            Suit = suit;
        }

        /// <summary>
        /// Reads a card written as rank and suit, e.g. "Td"; throws on anything else.
        /// </summary>
        public Card(string card)
        {
            if (card == null || card.Length != 2 || !TryParse(card[0], card[1], out var parsed))
                throw new ArgumentException($"Can't read a card from \"{card}\"");
            Rank = parsed.Rank;
            Suit = parsed.Suit;
        }

        public static bool TryParse(char rank, char suit, out Card card)
        {
            var cardRank = rank.ToCardRank();
            var cardSuit = suit.ToCardSuitOrNull();
            card = cardRank != 0 && cardSuit != null ? new Card(cardRank, cardSuit.Value) : null;
            return card != null;
        }

        public override string ToString()
        {
            return "0123456789TJQKA"[Rank] + Suit.ToAbbreviation();
        }
    }
}
