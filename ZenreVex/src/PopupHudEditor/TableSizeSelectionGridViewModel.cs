using System;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The grid of the add-table dialog: choosing a cell of it chooses a table of that many
    /// columns and rows.
    /// </summary>
    public class TableSizeSelectionGridViewModel : ObservableObject
    {
        public TableSizeSelectionGridViewModel()
        {
            ChooseTableSizeCommand = new RelayCommand<TableSize>(size =>
                TableSizeHasBeenChosen?.Invoke(this, new TableSizeEventArgs { TableSize = size }));
        }

        public event EventHandler<TableSizeEventArgs> TableSizeHasBeenChosen;

        public RelayCommand<TableSize> ChooseTableSizeCommand { get; }
    }
}
