/*
 * Translates hand categories from the HoldemHand library's Hand.HandTypes into the program's own
 * PokerHands enum through one extension method.
 */
using ZenreVex.Poker;
using HoldemHand;

namespace ZenreVex
{
	public static class HoldemHandExtentions
	{
		public static PokerHands ToPokerHands(this Hand.HandTypes hhtype)
		{
			switch (hhtype)
			{
				case Hand.HandTypes.Flush:
					return PokerHands.Flush;
				// The two enums name some categories differently, so cases map by meaning, e.g.
				// FourOfAKind to Quads and Trips to ThreeOfAKind.
				case Hand.HandTypes.FourOfAKind:
					return PokerHands.Quads;
				case Hand.HandTypes.FullHouse:
					return PokerHands.FullHouse;
				case Hand.HandTypes.HighCard:
					return PokerHands.HighCard;
				case Hand.HandTypes.Pair:
					return PokerHands.Pair;
				case Hand.HandTypes.Straight:
					return PokerHands.Straight;
				case Hand.HandTypes.StraightFlush:
					return PokerHands.StraightFlush;
				case Hand.HandTypes.Trips:
					return PokerHands.ThreeOfAKind;
				case Hand.HandTypes.TwoPair:
					return PokerHands.TwoPairs;
				// Any other value throws an ArgumentException with no message.
				default:
					throw new System.ArgumentException();
			}
		}
	}
}
