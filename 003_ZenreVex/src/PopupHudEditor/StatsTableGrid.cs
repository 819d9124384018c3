using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The grid a stats table's cells are laid out in, its DataContext being the table: one row and
    /// column per table row and column, one cell view per cell, placed and spanned as the cell is.
    /// A click focuses and selects a cell (Ctrl adds it to the selection), a double click edits its
    /// text, and the keys pressed go to the table.
    /// </summary>
    public class StatsTableGrid : Grid
    {
        private readonly Dictionary<StatsTableCellViewModel, StatsTableCellViewManual> cellViews = new Dictionary<StatsTableCellViewModel, StatsTableCellViewManual>();
        private StatsTableViewModel table;

        public StatsTableGrid()
        {
            Focusable = true;
            DataContextChanged += (sender, e) => SetTable(DataContext as StatsTableViewModel);
        }

        private void SetTable(StatsTableViewModel newTable)
        {
            if (table != null)
            {
                table.Cells.CollectionChanged -= OnCellsChanged;
                table.PropertyChanged -= OnTablePropertyChanged;
            }
            table = newTable;
            if (table != null)
            {
                table.Cells.CollectionChanged += OnCellsChanged;
                table.PropertyChanged += OnTablePropertyChanged;
            }
            Build();
        }

        private void Build()
        {
            foreach (StatsTableCellViewModel cell in cellViews.Keys)
                cell.PropertyChanged -= OnCellPropertyChanged;
            cellViews.Clear();
            Children.Clear();
            if (table == null)
                return;
            UpdateDefinitions();
            foreach (StatsTableCellViewModel cell in table.Cells)
            {
                // The DataContext is set before the view is added, as the view reads it when it is
                // initialized.
                var view = new StatsTableCellViewManual { DataContext = cell };
                Place(view, cell);
                cell.PropertyChanged += OnCellPropertyChanged;
                cellViews.Add(cell, view);
                Children.Add(view);
            }
        }

        private void UpdateDefinitions()
        {
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();
            for (int i = 0; i < table.RowsCount; i++)
                RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int i = 0; i < table.ColumnsCount; i++)
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        }

        private static void Place(UIElement view, StatsTableCellViewModel cell)
        {
            SetColumn(view, cell.Column);
            SetRow(view, cell.Row);
            SetColumnSpan(view, cell.ColumnSpan);
            SetRowSpan(view, cell.RowSpan);
        }

        private void OnCellsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Build();
        }

        private void OnTablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StatsTableViewModel.RowsCount) || e.PropertyName == nameof(StatsTableViewModel.ColumnsCount))
                UpdateDefinitions();
        }

        private void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var cell = (StatsTableCellViewModel)sender;
            if (cellViews.TryGetValue(cell, out StatsTableCellViewManual view))
                Place(view, cell);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            var cell = cellViews.FirstOrDefault(x => x.Value.IsMouseOver).Key;
            if (cell == null)
                return;
            if (e.ClickCount == 2 && cell.Content is TextCellContentViewModel text)
            {
                text.IsInEditMode = true;
                return;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
                table.UnselectAllCells();
            cell.IsSelected = true;
            cell.IsFocused = true;
            Keyboard.Focus(this);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (table == null || e.Handled)
                return;
            e.Handled = ((IKeyboardScope)table).OnKeyPressed(e);
            table.OnKeyPressed(e);
        }
    }
}
