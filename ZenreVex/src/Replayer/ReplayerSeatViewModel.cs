using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Common;
using ZenreVex.Config;
using ZenreVex.Hud;
using ZenreVex.Poker;
using ZenreVex.Replayer.Chips;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// One seat on the replayer: shows a ReplayerSeatState and raises the animations of the step
	/// from one state to another.
	/// </summary>
	public class ReplayerSeatViewModel : ObservableObject
	{
		private ReplayerSeatState _state;
		private double _betAmount;
		private double _chipsAmount;
		private bool _isCardsHidden;
		private bool _isCardsVisible;
		private Rect _seatBounds;
		private Point _chipsLeftBottomCorner;
		private double _chipWidth;

		public ReplayerSeatViewModel(ReplayerSeatState state, ReplayerProfile replayerProfile, int tableSize, ReplayerHandViewModel parentHandViewModel)
		{
			ReplayerProfile = replayerProfile;
			ParentHandViewModel = parentHandViewModel;
			SetState(state);
			Arrange(parentHandViewModel.ReplayerSize, replayerProfile, tableSize);
		}

		public ReplayerHandViewModel ParentHandViewModel { get; }

		public ReplayerProfile ReplayerProfile { get; private set; }

		public string Nickname => _state.Nickname;

		public string Stacksize => (ConfigReplayer.I.ShowBbsInsteadOfAmounts ? _state.StacksizeInBB : _state.Stacksize).Rounded(2).ToString();

		public bool IsDealer => _state.IsDealer;

		public bool IsFolded => _state.IsFolded;

		public bool IsActive => _state.IsActive;

		/// <summary>
		/// Bet shown in front of the seat, in big blinds when ConfigReplayer.ShowBbsInsteadOfAmounts.
		/// </summary>
		public double BetAmount
		{
			get => _betAmount;
			set { _betAmount = value; RaisePropertyChanged(); }
		}

		/// <summary>
		/// Amount the chips in front of the seat are drawn for.
		/// </summary>
		public double ChipsAmount
		{
			get => _chipsAmount;
			set
			{
				_chipsAmount = value;
				RaisePropertyChanged();
				RaisePropertyChanged(nameof(ChipHeaps));
			}
		}

		public List<List<ReplayerChip>> ChipHeaps => ReplayerProfile == null ? null
			: ChipHelper.GetChipHeaps(ChipHelper.GetChips(ChipsAmount.Rounded(2), ReplayerProfile.Chips), ReplayerProfile.MaxChipHeapsInBet, ReplayerProfile.MaxChipsInHeap);

		/// <summary>
		/// Backs of cards nobody may see yet.
		/// </summary>
		public List<ReplayerCardViewModel> HiddenCards { get; private set; }

		public List<ReplayerCardViewModel> VisibleCards { get; private set; }

		/// <summary>
		/// Set while folded hidden cards fade out, so they stay drawn until then.
		/// </summary>
		public bool IsCardsHidden
		{
			get => _isCardsHidden;
			set { _isCardsHidden = value; RaisePropertyChanged(); RaisePropertyChanged(nameof(HiddenCardsVisibility)); }
		}

		/// <summary>
		/// Set while folded visible cards fade out, so they stay drawn until then.
		/// </summary>
		public bool IsCardsVisible
		{
			get => _isCardsVisible;
			set { _isCardsVisible = value; RaisePropertyChanged(); RaisePropertyChanged(nameof(VisibleCardsVisibility)); }
		}

		public Visibility HiddenCardsVisibility => !IsFolded || IsCardsHidden ? Visibility.Visible : Visibility.Collapsed;

		public Visibility VisibleCardsVisibility => !IsFolded || IsCardsVisible ? Visibility.Visible : Visibility.Collapsed;

		/// <summary>
		/// Where the seat is on the replayer.
		/// </summary>
		public Rect SeatBounds
		{
			get => _seatBounds;
			set { _seatBounds = value; RaisePropertyChanged(); }
		}

		/// <summary>
		/// Where the bet of the seat lies, between the seat and the middle of the table.
		/// </summary>
		public Point ChipsLeftBottomCorner
		{
			get => _chipsLeftBottomCorner;
			set { _chipsLeftBottomCorner = value; RaisePropertyChanged(); }
		}

		public double ChipWidth
		{
			get => _chipWidth;
			set { _chipWidth = value; RaisePropertyChanged(); }
		}

		#region Animation events

		public event Action ChipsAnimated;
		public event Action<Point> ChipsToPotAnimated;
		public event Action ChipsBackAnimated;
		public event Action<double, double> ExtraChipsAnimated;
		public event Action<double, double> ExtraChipsBackAnimated;
		public event Action<Point> ChipsToPotBackAnimated;
		public event Action<ActionTypes> ActionAnimated;
		public event Action FoldAnimated;
		public event Action FoldBackAnimated;
		public event Action<double, double> ChipsToWinnerAnimated;
		public event Action IsActiveAnimated;

		#endregion

		/// <summary>
		/// Shows the state at once. At the end of the hand the chips a player wins lie in front of
		/// his seat.
		/// </summary>
		public void SetState(ReplayerSeatState state)
		{
			_state = state;
			var amount = state.BetAmount + state.WonAmount;
			BetAmount = Shown(amount);
			ChipsAmount = amount.Rounded(2);

			// Hero's cards show when ShowHerosCards, known opponent cards when ShowOpponentsCards
			// or at showdown; other cards are dealt face down.
			var isVisible = state.Cards != null && (state.IsCardsShown
				|| (state.Nickname == PreferredNickname ? ConfigReplayer.I.ShowHerosCards : ConfigReplayer.I.ShowOpponentsCards));
			var cards = state.IsSittingOut ? new List<Card>() : state.Cards ?? new List<Card> { null, null };
			var cardViewModels = cards.Select((x, i) => new ReplayerCardViewModel { Card = x, IsHidden = !isVisible, Bounds = new Rect(i * 0.5, 0, 0.5, 1) }).ToList();
			HiddenCards = isVisible ? new List<ReplayerCardViewModel>() : cardViewModels;
			VisibleCards = isVisible ? cardViewModels : new List<ReplayerCardViewModel>();

			RaisePropertyChanged(nameof(Nickname));
			RaisePropertyChanged(nameof(Stacksize));
			RaisePropertyChanged(nameof(IsDealer));
			RaisePropertyChanged(nameof(IsFolded));
			RaisePropertyChanged(nameof(IsActive));
			RaisePropertyChanged(nameof(HiddenCards));
			RaisePropertyChanged(nameof(VisibleCards));
			RaisePropertyChanged(nameof(HiddenCardsVisibility));
			RaisePropertyChanged(nameof(VisibleCardsVisibility));
		}

		/// <summary>
		/// Animates a step forward; SetState has already shown newState.
		/// </summary>
		public void AnimateStateSwitchToNext(ReplayerSeatState prevState, ReplayerSeatState newState)
		{
			if (newState.LastAction != null)
				ActionAnimated?.Invoke(newState.LastAction.Value);
			if (!prevState.IsFolded && newState.IsFolded)
				FoldAnimated?.Invoke();
			if (prevState.IsActive != newState.IsActive)
				IsActiveAnimated?.Invoke();

			if (newState.WonAmount > 0)
			{
				ChipsToWinnerAnimated?.Invoke(newState.WonAmount, Shown(newState.WonAmount));
			}
			else if (prevState.BetAmount.IsAlmostZero() && newState.BetAmount > 0)
			{
				ChipsAnimated?.Invoke();
			}
			else if (newState.BetAmount > prevState.BetAmount && !newState.BetAmount.IsAlmostEqual(prevState.BetAmount))
			{
				// The view adds the extra chips to the bet once they arrive.
				BetAmount = Shown(prevState.BetAmount);
				ChipsAmount = prevState.BetAmount;
				var delta = (newState.BetAmount - prevState.BetAmount).Rounded(2);
				ExtraChipsAnimated?.Invoke(delta, Shown(delta));
			}
			// Bets collected at a new street go to the pot through ReplayerHandViewModel.
		}

		/// <summary>
		/// Animates a step back; SetState has already shown newState.
		/// </summary>
		public void AnimateStateSwitchToPrevious(ReplayerSeatState prevState, ReplayerSeatState newState)
		{
			if (prevState.IsFolded && !newState.IsFolded)
				FoldBackAnimated?.Invoke();
			if (prevState.IsActive != newState.IsActive)
				IsActiveAnimated?.Invoke();

			if (newState.BetAmount > prevState.BetAmount && !newState.BetAmount.IsAlmostEqual(prevState.BetAmount))
			{
				// Back over a street's start: the bet comes back out of the pot.
				ChipsToPotBackAnimated?.Invoke(ParentHandViewModel.PotChipsStartPoint);
			}
			else if (newState.BetAmount.IsAlmostZero() && prevState.BetAmount > 0)
			{
				// The view clears the bet once the chips are back in the stack.
				BetAmount = Shown(prevState.BetAmount);
				ChipsAmount = prevState.BetAmount;
				ChipsBackAnimated?.Invoke();
			}
			else if (newState.BetAmount < prevState.BetAmount && !newState.BetAmount.IsAlmostEqual(prevState.BetAmount))
			{
				var delta = (prevState.BetAmount - newState.BetAmount).Rounded(2);
				ExtraChipsBackAnimated?.Invoke(delta, Shown(delta));
			}
		}

		/// <summary>
		/// Moves the bet into the pot at the start of a street.
		/// </summary>
		public void RaiseChipsToPotAnimated(Point potChipsStartPoint)
		{
			if (ChipsAmount > 0)
				ChipsToPotAnimated?.Invoke(potChipsStartPoint);
		}

		/// <summary>
		/// Places the seat for the replayer's size: seats go round the table as the HUD's seats do,
		/// turned so that the preferred player (the hero by default) sits at the bottom.
		/// </summary>
		public void Arrange(Size size, ReplayerProfile replayerProfile, int tableSize)
		{
			ReplayerProfile = replayerProfile;
			if (replayerProfile == null || size.IsEmpty || size.Width <= 0)
				return;

			var seatsCount = Math.Max(tableSize, ParentHandViewModel.Hand.Players.Max(x => x.SeatNmb));
			var preferred = ParentHandViewModel.Hand.GetPlayer(PreferredNickname)?.SeatNmb ?? 0;
			var bottomSeat = seatsCount / 2 + 1;
			var seat = preferred == 0 ? _state.SeatNmb : ((_state.SeatNmb - preferred + bottomSeat - 1) % seatsCount + seatsCount) % seatsCount + 1;

			var origin = HudOriginsProvider.GetOrigin(seat, seatsCount);
			var width = replayerProfile.SeatSize.Width * size.Width;
			var height = replayerProfile.SeatSize.Height * size.Height;
			SeatBounds = new Rect(origin.X * size.Width, origin.Y * size.Height, width, height);

			// The bet lies a third of the way from the seat's middle to the table's middle.
			var center = SeatBounds.Center;
			ChipsLeftBottomCorner = new Point(center.X + (size.Width / 2 - center.X) / 3, center.Y + (size.Height / 2 - center.Y) / 3);
			ChipWidth = replayerProfile.ChipWidth * size.Width;
		}

		private string PreferredNickname => ParentHandViewModel.NicknameOnPrefferedSeat ?? ParentHandViewModel.Hand.Heroname;

		/// <summary>
		/// The amount as shown: in big blinds when ConfigReplayer.ShowBbsInsteadOfAmounts.
		/// </summary>
		private double Shown(double amount)
		{
			var bb = ParentHandViewModel.Hand.BBAmount;
			return (ConfigReplayer.I.ShowBbsInsteadOfAmounts && bb > 0 ? amount / bb : amount).Rounded(2);
		}
	}
}
