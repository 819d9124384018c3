using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// The filter editor's groups tab: the ids of the postflop diagram groups the filter puts its
	/// hands into, with the tab's own undo manager.
	/// </summary>
	public class FilterGroupsTabViewModel : ViewModelBase<Filter>
	{
		private bool _isSelected;

		public FilterGroupsTabViewModel(Filter model, UndoRedoManager undoRedoManager, object parent)
			: base(model, true, parent)
		{
			UndoRedoManager = undoRedoManager;
		}

		public UndoRedoManager UndoRedoManager { get; set; }

		public ObservableCollection<int> GroupsIds { get; private set; }

		/// <summary>
		/// Fired when the tab becomes selected.
		/// </summary>
		public event Action<FilterGroupsTabViewModel> Selected;

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				bool isChanged = _isSelected != value;
				_isSelected = value;
				if (isChanged && value)
					Selected?.Invoke(this);
				RaisePropertyChanged("IsSelected");
			}
		}

		public override void SetModel(Filter model)
		{
			GroupsIds = new ObservableCollection<int>(model.GroupsIds);
		}

		public override Filter GetModel(Filter model)
		{
			model.GroupsIds = GroupsIds.ToList();
			return model;
		}
	}
}
