/*
 * Holds a collection of tabs, the selected tab and an orientation flag for a popup, with handlers
 * that add a tab named "new tab" and select it, or remove a tab and select the first one left.
 */
using Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.PopupHudEditor
{
	public class TestPopupViewModel : ObservableObject
	{
		private ObservableCollection<TestTabViewModel> _Tabs;
		private TestTabViewModel _SelectedTab;
		private bool _IsVerticalOrientation;

		public ObservableCollection<TestTabViewModel> Tabs
		{
			get => _Tabs;
			set
			{
				_Tabs = value;
				RaisePropertyChanged(nameof(Tabs));
			}
		}
		public TestTabViewModel SelectedTab
		{
			get => _SelectedTab;
			set
			{
				_SelectedTab = value;
				RaisePropertyChanged(nameof(SelectedTab));
			}
		}
		public bool IsVerticalOrientation
		{
			get => _IsVerticalOrientation;
			set
			{
				_IsVerticalOrientation = value;
				RaisePropertyChanged(nameof(IsVerticalOrientation));
			}
		}

		public ICommand AddNewTabCommand { get; set; }
		public RelayCommand<TestTabViewModel> RemoveTabCommand { get; set; }

		private void AddNewTabCommandHandler()
		{
			var tab = new TestTabViewModel()
			{
				TabName = "new tab"
			};

			// Tabs must already hold a collection; the new tab becomes the selection right after
			// it is added.
			Tabs.Add(tab);
			SelectedTab = tab;
		}
		private void RemoveTabCommandHandler(TestTabViewModel param)
		{
			Tabs.Remove(param);
			// FirstOrDefault gives null once the last tab is removed, leaving nothing selected.
			SelectedTab = Tabs.FirstOrDefault();
		}
	}
}
