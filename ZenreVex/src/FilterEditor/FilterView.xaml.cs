/*
 * Hosts the filter editor and lets the user drag-resize the action-details side panel. The panel
 * never gets narrower than its markup width, and the final width is saved to the editor window
 * config. A later view then opens at that saved width instead of the default.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// Interaction logic for FilterView.xaml
	/// </summary>
	public partial class FilterView : UserControl
	{
		public double SidePanelsDefaultWidth;

		public FilterView()
		{
			InitializeComponent();
			// The markup's width is the default; the width the user last dragged to comes back.
			SidePanelsDefaultWidth = ActionDetailsView.Width;
			if (ConfigFilterEditorWindow.I.ActionDetailsPanelWidth > 0)
				ActionDetailsView.Width = ConfigFilterEditorWindow.I.ActionDetailsPanelWidth;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ActionDetailsViewDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
		{
			// Dragging left gives a negative HorizontalChange, which grows the panel. For example,
			// with a default of 300, MaxWidth 500 and a change of -20, MaxWidth becomes 520 and
			// Width becomes 320. Neither value drops below the default.
			ActionDetailsView.MaxWidth = Math.Max(SidePanelsDefaultWidth, ActionDetailsView.MaxWidth - e.HorizontalChange);

			// A NaN Width means the panel is sized by layout, so only MaxWidth is adjusted.
			if (!Double.IsNaN(ActionDetailsView.Width))
			{
				this.ActionDetailsView.Width = Math.Max(
					SidePanelsDefaultWidth,
					Math.Min(ActionDetailsView.MaxWidth, ActionDetailsView.Width - e.HorizontalChange));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ActionDetailsViewDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
		{
			// Writes the config once, when the drag ends, not on every delta.
			ConfigFilterEditorWindow.I.ActionDetailsPanelWidth = ActionDetailsView.Width;
			ConfigFilterEditorWindow.I.Save();
		}
	}
}
