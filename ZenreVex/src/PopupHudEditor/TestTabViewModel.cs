/*
 * Carries a tab's name and whether its header is being edited, raising PropertyChanged on each
 * change.
 */
using Common;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.PopupHudEditor
{
	public class TestTabViewModel : ObservableObject
	{
		private string _TabName;
		private bool _IsHeaderInEditMode;

		public ICommand RenameCommand { get; set; }

		public string TabName
		{
			get => _TabName;
			set
			{
				_TabName = value;
				RaisePropertyChanged(nameof(TabName));
			}
		}
		public bool IsHeaderInEditMode
		{
			get => _IsHeaderInEditMode;
			set
			{
				_IsHeaderInEditMode = value;
				RaisePropertyChanged(nameof(IsHeaderInEditMode));
			}
		}

		/// <summary>
		/// Lets the tab show as its name wherever it is turned into text.
		/// </summary>
		public override string ToString() => TabName;
		/// <summary>
		/// Only turns edit mode on; nothing in this class turns it back off.
		/// </summary>
		private void RenameCommandHandler() => IsHeaderInEditMode = true;
	}
}
