/*
 * Ranks from HighCard 0 to StraightFlush 8, so values compare by strength.
 */
namespace ZenreVex.Poker
{
    public enum PokerHands
    {
        HighCard,
        Pair,
        TwoPairs,
        ThreeOfAKind,
        Straight,
        Flush,
        FullHouse,
        Quads,
        StraightFlush
    }
}
