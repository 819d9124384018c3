/*
 * Keeps a process-wide list of filter view models, ordered by when each was last selected. The
 * static constructor subscribes to selection changes, and each selected item is moved to the end.
 * The last entry is therefore the most recent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;

namespace ZenreVex.FilterEditor
{
	public class ViewedFiltersProvider
	{
		public static List<FilterViewModel> ViewedFilters;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ViewedFiltersProvider()
		{
			ViewedFilters = new List<FilterViewModel>();
			Workflow.EventAggregator.GetEvent<SelectedItemChangedInItemsPool<FilterViewModel>>().Subscribe(SelectedFormulaChanged);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SelectedFormulaChanged(FilterViewModel obj)
		{
			// Removing before adding keeps one entry per view model.
			ViewedFilters.RemoveIfExists(obj);
			ViewedFilters.Add(obj);
		}
	}
}
