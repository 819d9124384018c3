/*
 * Carries a counter filter id, a player and that player's new hand count.
 */
using ZenreVex.Poker;

namespace ZenreVex.Import
{
	public class HandsCounterValueChangedArgs
	{
		public int CounterFilterId;
		public NicknameRoom Player;
		public int NewHandsCount;
	}
}
