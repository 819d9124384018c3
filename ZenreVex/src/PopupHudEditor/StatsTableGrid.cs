using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The panel a stats table's cells are laid out in, its DataContext being the table: one row
    /// and one column per table row and column. A click focuses and selects a cell (Ctrl adds it to
    /// the selection), a double click edits its text, and the keys pressed go to the table.
    /// </summary>
    public class StatsTableGrid : Grid
    {
        private StatsTableViewModel table;

        public StatsTableGrid()
        {
            Focusable = true;
            Background = Brushes.Transparent;
            DataContextChanged += (sender, e) => SetTable(DataContext as StatsTableViewModel);
        }

        private void SetTable(StatsTableViewModel newTable)
        {
            if (table != null)
                table.PropertyChanged -= OnTablePropertyChanged;
            table = newTable;
            if (table != null)
                table.PropertyChanged += OnTablePropertyChanged;
            UpdateDefinitions();
        }

        private void UpdateDefinitions()
        {
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();
            if (table == null)
                return;
            for (int i = 0; i < table.RowsCount; i++)
                RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int i = 0; i < table.ColumnsCount; i++)
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        }

        private void OnTablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StatsTableViewModel.RowsCount) || e.PropertyName == nameof(StatsTableViewModel.ColumnsCount))
                UpdateDefinitions();
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (table == null || !(GetCell(e.OriginalSource as DependencyObject) is StatsTableCellViewModel cell))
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

        /// <summary>
        /// The cell whose view holds the element clicked.
        /// </summary>
        private StatsTableCellViewModel GetCell(DependencyObject element)
        {
            while (element != null && element != this)
            {
                if (element is FrameworkElement frameworkElement && frameworkElement.DataContext is StatsTableCellViewModel cell)
                    return cell;
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return null;
        }
    }
}
