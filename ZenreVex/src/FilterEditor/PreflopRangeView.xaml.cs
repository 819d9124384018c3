using System.Windows.Controls;
using System.Windows.Data;
using ZenreVex.DataView;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// The preflop tab's 13x13 grid of starting hands, one check box per entry of PreflopRange.
	/// </summary>
	public partial class PreflopRangeView : UserControl
	{
		public PreflopRangeView()
		{
			InitializeComponent();
			for (byte i = 0; i < 169; i++)
			{
				var cell = new CheckBox { Content = PreflopDiagramHelper.GetCellName(i) };
				cell.SetBinding(CheckBox.IsCheckedProperty, new Binding("PreflopRange[" + i + "]"));
				CellsGrid.Children.Add(cell);
			}
		}
	}
}
