// Stand-in for the HoldemHand hand evaluator library, which no registry serves: only the hand
// category enum that HoldemHandExtentions maps onto the tool's own PokerHands.
namespace HoldemHand
{
	public class Hand
	{
		public enum HandTypes
		{
			HighCard,
			Pair,
			TwoPair,
			Trips,
			Straight,
			Flush,
			FullHouse,
			FourOfAKind,
			StraightFlush
		}
	}
}
