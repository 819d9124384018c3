/*
 * Builds the view model for a stat page item according to its content type. Stats tables and
 * preflop diagram options get dedicated item and content view models, and any other content goes
 * through EditorFactory with the given parent. The same undo manager is passed to both layers.
 */
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
	public static class StatPageItemViewModelFactory
	{
		public static StatPageItemViewModel GetViewModel(this StatPageItem statPageItem, UndoRedoManager undoRedoManager, object parent)
		{
			if (statPageItem.Content is StatsTable)
			{
				StatsTable statsTable = statPageItem.Content.Cast<StatsTable>();
				return new StatsTablePageItemViewModel(statPageItem, new StatsTableViewModel(statsTable, undoRedoManager, null), undoRedoManager, parent);
			}

			if (statPageItem.Content is PreflopDiagramOptions)
			{
				return new PreflopDiagramPageItemViewModel(statPageItem, new PreflopDiagramViewModel(((PreflopDiagramOptions)statPageItem.Content).Cast<PreflopDiagramOptions>(), null, undoRedoManager), undoRedoManager, parent);

			}

			return new StatPageItemViewModel(statPageItem, EditorFactory.GetViewModel(statPageItem.Content, undoRedoManager, parent), undoRedoManager, parent);
		}
	}
}
