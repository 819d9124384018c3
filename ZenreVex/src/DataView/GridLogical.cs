using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A grid of the given columns and rows, its children placed by their Column and Row.
    /// </summary>
    public class GridLogical : FrameworkElementLogical
    {
        public List<GridLength> Columns = new List<GridLength>();
        public List<GridLength> Rows = new List<GridLength>();

        public override FrameworkElement GetRootView()
        {
            var grid = new Grid();
            Columns.ForEach(x => grid.ColumnDefinitions.Add(x.ToColumnDefinition()));
            Rows.ForEach(x => grid.RowDefinitions.Add(x.ToRowDefinition()));
            return grid;
        }
    }
}
