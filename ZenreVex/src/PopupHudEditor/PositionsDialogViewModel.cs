/*
 * Maps a Positions flag value to ten per-seat checkbox flags and back, and keeps an extra flag
 * telling whether all ten are checked. SetModel splits the flags apart, GetModel(Positions) joins
 * the checked ones into one value, and the two commands set or clear every seat at once. Each seat
 * setter raises PropertyChanged, which this object handles itself to recompute
 * IsAllPositionsSelected.
 */
using Common;
using ZenreVex.Poker;
using System.ComponentModel;
using System.Windows.Input;

namespace ZenreVex.PopupHudEditor
{
	public class PositionsDialogViewModel : ViewModelBase<Positions>
	{
		private bool _IsBB;
		private bool _IsSB;
		private bool _IsBTN;
		private bool _IsCO;
		private bool _IsMP2;
		private bool _IsMP1;
		private bool _IsMP;
		private bool _IsUTG2;
		private bool _IsUTG1;
		private bool _IsUTG;
		/// <summary>
		/// Derived state; within this class only OnCheckedChanged writes it.
		/// </summary>
		private bool _IsAllPositionsSelected;

		public PositionsDialogViewModel(Positions model) : base(model)
		{
			CheckAllCommand = new RelayCommand(CheckAllCommandHandler);
			UncheckAllCommand = new RelayCommand(UncheckAllCommandHandler);
			PropertyChanged += OnCheckedChanged;
			// A null property name gets past the guard in OnCheckedChanged, so the all-selected
			// flag is computed once at construction instead of waiting for the first seat change.
			OnCheckedChanged(this, new PropertyChangedEventArgs(null));
		}

		public bool IsBB
		{
			get => _IsBB;
			set
			{
				_IsBB = value;
				RaisePropertyChanged(nameof(IsBB));
			}
		}
		public bool IsSB
		{
			get => _IsSB;
			set
			{
				_IsSB = value;
				RaisePropertyChanged(nameof(IsSB));
			}
		}
		public bool IsBTN
		{
			get => _IsBTN;
			set
			{
				_IsBTN = value;
				RaisePropertyChanged(nameof(IsBTN));
			}
		}
		public bool IsCO
		{
			get => _IsCO;
			set
			{
				_IsCO = value;
				RaisePropertyChanged(nameof(IsCO));
			}
		}
		public bool IsMP2
		{
			get => _IsMP2;
			set
			{
				_IsMP2 = value;
				RaisePropertyChanged(nameof(IsMP2));
			}
		}
		public bool IsMP1
		{
			get => _IsMP1;
			set
			{
				_IsMP1 = value;
				RaisePropertyChanged(nameof(IsMP1));
			}
		}
		public bool IsMP
		{
			get => _IsMP;
			set
			{
				_IsMP = value;
				RaisePropertyChanged(nameof(IsMP));
			}
		}
		public bool IsUTG2
		{
			get => _IsUTG2;
			set
			{
				_IsUTG2 = value;
				RaisePropertyChanged(nameof(IsUTG2));
			}
		}
		public bool IsUTG1
		{
			get => _IsUTG1;
			set
			{
				_IsUTG1 = value;
				RaisePropertyChanged(nameof(IsUTG1));
			}
		}
		public bool IsUTG
		{
			get => _IsUTG;
			set
			{
				_IsUTG = value;
				RaisePropertyChanged(nameof(IsUTG));
			}
		}
		public bool IsAllPositionsSelected
		{
			get => _IsAllPositionsSelected;
			set
			{
				_IsAllPositionsSelected = value;
				RaisePropertyChanged(nameof(IsAllPositionsSelected));
			}
		}
		public ICommand CheckAllCommand { get; set; }
		public ICommand UncheckAllCommand { get; set; }

		public override void SetModel(Positions model)
		{
			// Each seat is tested by a bitwise AND; for example BB|SB sets IsBB and IsSB true and
			// the other eight false, and every assignment raises PropertyChanged.
			IsBB = (model & Positions.BB) != 0;
			IsBTN = (model & Positions.BTN) != 0;
			IsCO = (model & Positions.CO) != 0;
			IsMP = (model & Positions.MP) != 0;
			IsMP1 = (model & Positions.MP1) != 0;
			IsMP2 = (model & Positions.MP2) != 0;
			IsSB = (model & Positions.SB) != 0;
			IsUTG = (model & Positions.UTG) != 0;
			IsUTG1 = (model & Positions.UTG1) != 0;
			IsUTG2 = (model & Positions.UTG2) != 0;
		}
		public override Positions GetModel(Positions model)
		{
			// The incoming value is discarded and the result rebuilt from zero, so only checked
			// seats appear; with just IsCO and IsBTN true the result is CO|BTN.
			model = 0;
			if (IsBB) model |= Positions.BB;
			if (IsSB) model |= Positions.SB;
			if (IsBTN) model |= Positions.BTN;
			if (IsCO) model |= Positions.CO;
			if (IsMP) model |= Positions.MP;
			if (IsMP1) model |= Positions.MP1;
			if (IsMP2) model |= Positions.MP2;
			if (IsUTG) model |= Positions.UTG;
			if (IsUTG1) model |= Positions.UTG1;
			if (IsUTG2) model |= Positions.UTG2;

			return model;
		}
		private void CheckAllCommandHandler()
		{
			// Each setter raises PropertyChanged, so OnCheckedChanged reruns after every one of
			// these ten assignments.
			IsBB = true;
			IsSB = true;
			IsBTN = true;
			IsCO = true;

			IsMP = true;
			IsMP1 = true;
			IsMP2 = true;

			IsUTG = true;
			IsUTG1 = true;
			IsUTG2 = true;
		}
		private void UncheckAllCommandHandler()
		{
			IsBB = false;
			IsSB = false;
			IsBTN = false;
			IsCO = false;

			IsMP = false;
			IsMP1 = false;
			IsMP2 = false;

			IsUTG = false;
			IsUTG1 = false;
			IsUTG2 = false;
		}

		private void OnCheckedChanged(object sender, PropertyChangedEventArgs e)
		{
			// Without this guard, setting IsAllPositionsSelected below would raise PropertyChanged
			// and re-enter this handler.
			if (e.PropertyName == nameof(IsAllPositionsSelected)) return;

			var curr = GetModel();
			// True only when the current value equals exactly the union of all ten seats.
			bool newVal = curr == (
				Positions.UTG
				| Positions.UTG1
				| Positions.UTG2
				| Positions.MP
				| Positions.MP1
				| Positions.MP2
				| Positions.CO
				| Positions.BTN
				| Positions.SB
				| Positions.BB);

			// Writing only on a real change avoids a redundant notification for a value that
			// already matches.
			if (newVal != IsAllPositionsSelected) IsAllPositionsSelected = newVal;
		}
	}
}
