using System.Collections.Generic;
using System.Linq;

using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// Class represents hand state on replayer, it has seats, pot, board cards and other things
	/// </summary>
	public class ReplayerHandState
	{
		/// <summary>
		/// Current state index, it's index in list of states on replayer
		/// </summary>
		public int StateIndex { get; set; }

		/// <summary>
		/// Seats state for current state
		/// </summary>
		public List<ReplayerSeatState> Seats;

		#region Hand state

		/// <summary>
		/// Board cards
		/// </summary>
		public List<Card> BoardCards { get; set; }

		/// <summary>
		/// Pot
		/// </summary>
		public double Pot { get; set; }

		/// <summary>
		/// Pot in bb
		/// </summary>
		public double PotInBB { get; set; }

		/// <summary>
		/// Initial pot
		/// </summary>
		public double InitialPot { get; set; }

		/// <summary>
		/// Initial pot in bb
		/// </summary>
		public double InitialPotInBB { get; set; }

		/// <summary>
		/// If true then it's final state of hand, player revealed cards at showdown, or all players exept one folded cards.
		/// Next state after final state is same hand of next time
		/// </summary>
		public bool IsFinalState { get; set; }

		/// <summary>
		/// State when board cards are delaing in preflop
		/// </summary>
		public bool IsBoardDealingState { get; set; }

		/// <summary>
		/// Current street in state
		/// </summary>
		public Streets Street { get; set; }

		/// <summary>
		/// True if state is fist state to hand replay
		/// </summary>
		public bool IsFirstState { get; set; }

		/// <summary>
		/// Last action that state is corrested with
		/// </summary>
		public ActionInHand LastActionInHand { get; set; }

		#endregion

		/// <summary>
		/// Gets state of seat by nickname
		/// </summary>
		/// <param name="nickname">Nickname of player to get seat state</param>
		public ReplayerSeatState GetSeatState(string nickname)
		{
			// Returns the first seat whose nickname matches exactly, or null when no seat matches
			// or the nickname is null and no seat has a null nickname. If nicknames repeat, later
			// seats are never found.
			return Seats.FirstOrDefault(x => x.Nickname == nickname);
		}
	}
}
