using System;
using System.Windows.Input;

using Common;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// The "set hand" dialog: a hand history pasted to replay; its result is the text.
	/// </summary>
	public class HandHistoryDialogViewModel : ObservableObject, IDialogViewModel<string>
	{
		private string _handHistory;

		public HandHistoryDialogViewModel()
		{
			OkCommand = new RelayCommand(() => DialogSuccess?.Invoke());
			CancelCommand = new RelayCommand(() => DialogCanceled?.Invoke());
		}

		public string HandHistory
		{
			get => _handHistory;
			set { _handHistory = value; RaisePropertyChanged(); }
		}

		public string DialogResult => HandHistory;

		public event Action DialogSuccess;

		public event Action DialogCanceled;

		public ICommand OkCommand { get; }

		public ICommand CancelCommand { get; }
	}
}
