using Common;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// Opens a filter in the filter editor window.
	/// </summary>
	public class FilterEditorService : IMultiEntityEditorService<Filter>
	{
		public void ShowEditor(Filter entity)
		{
			CreateWindow(entity).Show();
		}

		/// <summary>
		/// The stored filter once the window is closed: null if it was never saved.
		/// </summary>
		public Filter ShowEditorDialog(Filter entity)
		{
			CreateWindow(entity).ShowDialog();
			return Workflow.GetOrThrow<Repository<Filter>>().GetById(entity.Id);
		}

		private static FilterEditorWindow CreateWindow(Filter entity)
		{
			var viewModel = new FilterViewModel(entity);
			Workflow.EventAggregator.GetEvent<SelectedItemChangedInItemsPool<FilterViewModel>>().Publish(viewModel);
			return new FilterEditorWindow { DataContext = viewModel };
		}
	}
}
