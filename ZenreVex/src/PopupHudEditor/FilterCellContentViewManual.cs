/*
 * Shows a centred text cell for a filter stat. Its font options and its horizontal and vertical
 * alignment follow the data context through one-way bindings, which are set up once the control
 * has been initialised.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
	public class FilterCellContentViewManual : TextBlock
	{
		private StatCellContentViewModel<Filter> _viewModel;

		private StatCellContentViewModel<Filter> ViewModel => _viewModel ??= DataContext as StatCellContentViewModel<Filter>;

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			this.AlignToCenter();
			Text = "99";
			// Source is the DataContext object present at initialisation, so these bindings keep
			// reading that object even if DataContext is replaced later.
			SetBinding(FontOptions.ValueProperty, new Binding("FontOptions.Value") {Source = DataContext, Mode = BindingMode.OneWay});
			SetBinding(HorizontalAlignmentProperty,
				new Binding("HorizontalAlignment") {Source = DataContext, Mode = BindingMode.OneWay});
			SetBinding(VerticalAlignmentProperty,
				new Binding("VerticalAlignment") {Source = DataContext, Mode = BindingMode.OneWay});
		}
	}

}
