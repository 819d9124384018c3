using System.Collections.Generic;
using System.Linq;

using Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// Works out the replayer's steps of a parsed hand: blinds and antes posted, then one state per
	/// action, one at the start of each later street (bets collected into the pot, the street's
	/// cards dealt), and for a finished hand a final state with the pot given to the winners.
	/// </summary>
	public static class ReplayerHandStatesBuilder
	{
		public static List<ReplayerHandState> Build(Hand hand)
		{
			var states = new List<ReplayerHandState>();
			var actions = hand.GetAllActions().ToList();

			// Blinds and antes are what each player put in besides his actions.
			var forced = hand.Players.ToDictionary(x => x.Nickname,
				x => x.IsSittingOut ? 0 : x.Invested - actions.Where(a => a.Nickname == x.Nickname).Sum(a => a.Amount));
			var antes = forced.ToDictionary(x => x.Key, x => System.Math.Min(hand.Ante, x.Value));
			var seats = hand.Players.OrderBy(x => x.SeatNmb).Select(x => new ReplayerSeatState
			{
				Nickname = x.Nickname,
				SeatNmb = x.SeatNmb,
				IsHero = x.IsHero,
				IsDealer = x.SeatNmb == hand.ButtonSeatNmb,
				IsSittingOut = x.IsSittingOut,
				Stacksize = (x.InitialStacksize - forced[x.Nickname]).Rounded(2),
				BetAmount = (forced[x.Nickname] - antes[x.Nickname]).Rounded(2),
				Cards = x.PocketCards?.ListCards,
				IsActive = x.Nickname == actions.FirstOrDefault()?.Nickname
			}).ToList();

			var first = NewState(hand, states, seats, new List<Card>(), antes.Values.Sum().Rounded(2), Streets.Preflop, null);
			first.IsFirstState = true;
			var board = new List<Card>();
			ActionInHand lastAction = null;

			foreach (var streetData in hand.StreetDatas)
			{
				if (streetData.Street != Streets.Preflop)
				{
					board = board.Concat(streetData.Cards).ToList();
					var previous = states.Last();
					seats = NextSeats(previous);
					seats.ForEach(x => x.BetAmount = 0);
					var firstToAct = streetData.Actions.FirstOrDefault()?.Nickname;
					seats.ForEach(x => x.IsActive = x.Nickname == firstToAct);
					NewState(hand, states, seats, board, previous.Pot, streetData.Street, lastAction);
				}

				foreach (var action in streetData.Actions)
				{
					var previous = states.Last();
					seats = NextSeats(previous);
					var seat = seats.First(x => x.Nickname == action.Nickname);
					seat.Stacksize = (seat.Stacksize - action.Amount).Rounded(2);
					seat.BetAmount = (seat.BetAmount + action.Amount).Rounded(2);
					seat.LastAction = action.Type;
					seat.IsFolded |= action.Type == ActionTypes.Fold;
					seats.ForEach(x => x.IsActive = x.Nickname == action.NextPlayerToAct?.Nickname);
					lastAction = action;
					NewState(hand, states, seats, board, previous.InitialPot, streetData.Street, action);
				}
			}

			if (!hand.IsPartial)
			{
				// The uncalled bet goes back and the pot to the winners: each stack ends as the
				// initial one plus the player's result.
				var previous = states.Last();
				seats = NextSeats(previous);
				foreach (var seat in seats)
				{
					var player = hand.GetPlayer(seat.Nickname);
					if (player.IsSittingOut)
						continue;
					var stack = (player.InitialStacksize + player.AmountWonInHand).Rounded(2);
					seat.WonAmount = System.Math.Max(0, stack - seat.Stacksize).Rounded(2);
					seat.Stacksize = stack;
					seat.BetAmount = 0;
					seat.IsCardsShown = player.WentToSd;
				}
				var final = NewState(hand, states, seats, board, hand.TotalPot.Rounded(2), previous.Street, lastAction);
				final.IsFinalState = true;
			}

			return states;
		}

		private static List<ReplayerSeatState> NextSeats(ReplayerHandState previous)
		{
			var seats = previous.Seats.Select(x => x.Clone()).ToList();
			seats.ForEach(x => x.LastAction = null);
			return seats;
		}

		/// <summary>
		/// Adds the state of the given seats: the pot is what was collected before the street
		/// (initialPot) and the bets in front of the seats.
		/// </summary>
		private static ReplayerHandState NewState(Hand hand, List<ReplayerHandState> states, List<ReplayerSeatState> seats,
			List<Card> board, double initialPot, Streets street, ActionInHand lastAction)
		{
			foreach (var seat in seats)
			{
				seat.StacksizeInBB = InBB(hand, seat.Stacksize);
				seat.BetAmountInBB = InBB(hand, seat.BetAmount);
			}

			var pot = (initialPot + seats.Sum(x => x.BetAmount)).Rounded(2);
			var state = new ReplayerHandState
			{
				StateIndex = states.Count,
				Seats = seats,
				BoardCards = board,
				InitialPot = initialPot,
				InitialPotInBB = InBB(hand, initialPot),
				Pot = pot,
				PotInBB = InBB(hand, pot),
				Street = street,
				LastActionInHand = lastAction
			};
			states.Add(state);
			return state;
		}

		private static double InBB(Hand hand, double amount)
		{
			return hand.BBAmount > 0 ? (amount / hand.BBAmount).Rounded(2) : 0;
		}
	}
}
