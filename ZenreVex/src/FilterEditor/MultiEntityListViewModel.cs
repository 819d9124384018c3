using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Sujan;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// The stored entities of one kind, each in its view model, with the undo manager their edits
	/// go to.
	/// </summary>
	public class MultiEntityListViewModel<TModel, TViewModel> : ObservableObject
		where TModel : MultiEntity
		where TViewModel : ViewModelBase<TModel>, new()
	{
		public readonly UndoRedoManager UndoRedoManager;

		public ObservableCollection<TViewModel> Items { get; }

		public MultiEntityListViewModel(UndoRedoManager undoRedoManager, object parent)
		{
			UndoRedoManager = undoRedoManager;
			Items = new ObservableCollection<TViewModel>(Workflow.GetOrThrow<Repository<TModel>>().ListObjects.Select(x =>
			{
				var viewModel = new TViewModel { Model = x, Parent = parent };
				viewModel.SetModel(x);
				return viewModel;
			}));
		}
	}
}
