using System.Collections.Generic;

using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// State of one seat on the replayer at one step of the hand: stack, bet in front of the seat,
	/// cards and the action just made.
	/// </summary>
	public class ReplayerSeatState
	{
		public string Nickname { get; set; }

		public int SeatNmb { get; set; }

		public bool IsHero { get; set; }

		public bool IsDealer { get; set; }

		/// <summary>
		/// The player sits out and is not dealt in.
		/// </summary>
		public bool IsSittingOut { get; set; }

		public double Stacksize { get; set; }

		public double StacksizeInBB { get; set; }

		/// <summary>
		/// Chips in front of the seat on the current street, not yet collected into the pot.
		/// </summary>
		public double BetAmount { get; set; }

		public double BetAmountInBB { get; set; }

		/// <summary>
		/// Pocket cards the hand history gives for the player; null when they are not known.
		/// </summary>
		public List<Card> Cards { get; set; }

		/// <summary>
		/// The cards are turned up (showdown).
		/// </summary>
		public bool IsCardsShown { get; set; }

		public bool IsFolded { get; set; }

		/// <summary>
		/// The player is the next to act.
		/// </summary>
		public bool IsActive { get; set; }

		/// <summary>
		/// The action the player made at this step; null when he made none.
		/// </summary>
		public ActionTypes? LastAction { get; set; }

		/// <summary>
		/// Chips the player takes from the pot at the end of the hand (his uncalled bet included).
		/// </summary>
		public double WonAmount { get; set; }

		public ReplayerSeatState Clone()
		{
			return (ReplayerSeatState)MemberwiseClone();
		}
	}
}
