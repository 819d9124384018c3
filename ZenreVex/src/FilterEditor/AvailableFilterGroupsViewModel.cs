/*
 * Lists filter groups as FilterGroupViewModel items through MultiEntityListViewModel, passing on
 * the undo/redo manager and null as the second base argument.
 */
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Sujan;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public class AvailableFilterGroupsViewModel : MultiEntityListViewModel<FilterGroup, FilterGroupViewModel>
	{
		#region Constructor
		public AvailableFilterGroupsViewModel(UndoRedoManager undoRedoManager)
			: base(undoRedoManager, null)
		{
		}
		#endregion
	}
}
