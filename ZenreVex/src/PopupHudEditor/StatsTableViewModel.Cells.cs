/*
 * Manages the grid cells of a stats-table editor view model: it adds, inserts, removes, merges and
 * splits cells, finds them by grid position, selects them and adjusts their padding when the table
 * is resized. Each structural change pushes its inverse onto UndoRedoManager, and merge and
 * unmerge wrap their several steps in an UndoTransaction so they undo as one. InsertCell and
 * RemoveCell form the central pair: they subscribe or unsubscribe the cell's focus, selection,
 * display-option and highlight events, and the other adding and removing methods here go through
 * them. Each cell covers a rectangle given by Column, Row, ColumnSpan and RowSpan, and position
 * lookups test that rectangle, not list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Sujan;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveCell(StatsTableCellViewModel cell)
        {
            if (cell == null)
                return;

            // The index is read before removal so the undo step can put the cell back at the same
            // list position.
            int index = Cells.IndexOf(cell);

            var cellCopy = cell;

            // The preview event fires while the cell is still in Cells and still selected.
            PreviewCellDeleted?.Invoke(cell);

            cell.IsSelected = false;

            Cells.Remove(cell);

            //need to unregister all events to remove this viewmodel from action
            cell.GotFocus -= OnCellGotFocus;
            cell.LostFocus -= OnCellLostFocus;
            cell.Selected -= OnCellSelected;
            cell.Unselected -= OnCellSelected;
            cell.DisplayOptionsChanged -= OnCellDisplayOptionsChanged;

            cell.IsHighLightedChanged -= OnCellIsHighLightedChanged;
            HighlightedCells.RemoveIfExists(cell);
            highlightedCells.RemoveIfExists(cell);

            // The undo action reinserts with pushUndo false, so undoing a removal does not record
            // a new step.
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(
                                    (target, obj) =>
                                    {
                                        target.InsertCell(index, cellCopy, false);
                                    }),
                this);

            CellRemoved?.Invoke(cell);
        }

        /// <summary>
        /// Removes a spanned cell and puts fresh 1x1 cells on each covered position past
        /// maxRemovingColumn or past maxRemovingRow, then returns only those new cells. For a cell
        /// at column 2, row 1 spanning 2x3 with limits (2,1), only (2,1) is skipped, and five cells
        /// are created for (2,2), (2,3), (3,1), (3,2) and (3,3).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<StatsTableCellViewModel> RemoveCellConsiderSpan(StatsTableCellViewModel cellToRemove, int maxRemovingColumn, int maxRemovingRow)
        {
            var res = new List<StatsTableCellViewModel>();

            // A 1x1 cell leaves no positions to refill, so the returned list is empty.
            if (cellToRemove.ColumnSpan == 1 && cellToRemove.RowSpan == 1)
            {
                RemoveCell(cellToRemove);
                return res;
            }

            for (var i = cellToRemove.Column; i <= cellToRemove.Column + cellToRemove.ColumnSpan - 1; ++i)
            {
                for (var j = cellToRemove.Row; j <= cellToRemove.Row + cellToRemove.RowSpan - 1; ++j)
                {
                    if (i > maxRemovingColumn || j > maxRemovingRow)
                        res.Add(AddCell(CreateNewCell(i, j)));
                }
            }
            RemoveCell(cellToRemove);
            return res;
        }

        /// <summary>
        /// Appends at the end of Cells and, by default, records an undo step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel AddCell(StatsTableCellViewModel cell, bool pushUndo = true)
        {
            return InsertCell(Cells.Count, cell, pushUndo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel InsertCell(int index, StatsTableCellViewModel cell, bool pushUndo = true)
        {
            var cellCopy = cell;

            // Callers that are themselves replaying an undo pass false so the history does not
            // grow.
            if (pushUndo)
            {
                UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(
                                        (target, obj) =>
                                        {
                                            target.RemoveCell(cellCopy);
                                        }),
                                     this);
            }

            cell.GotFocus += OnCellGotFocus;
            cell.LostFocus += OnCellLostFocus;
            cell.Selected += OnCellSelected;
            cell.Unselected += OnCellSelected;
            cell.DisplayOptionsChanged += OnCellDisplayOptionsChanged;
            cell.IsHighLightedChanged += OnCellIsHighLightedChanged;

            // Parent is set after the cell is in Cells, so handlers raised by the insert still see
            // the old Parent.
            Cells.Insert(index, cell);
            cell.Parent = this;

            CellRemoved?.Invoke(cell);

            return cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel MergeCells(List<StatsTableCellViewModel> cells)
        {
            // The ordering key weights Column by RowsCount; the minimum is taken as the
            // top-left cell and survives the merge.
            var topLeftCell = cells.WithMinValue((cell) => cell.Column * RowsCount + cell.Row);

            // Spans change only when the cells form a rectangle; otherwise nothing changes and the
            // top-left cell is still returned.
            if (IsCellsMakeRectangle(cells))
            {
                using (var t = new UndoTransaction(UndoRedoManager, "Merge cells"))
                {
                    // The bottom-right corner uses the same column-major key on each cell's last
                    // covered position. With RowsCount 4, top-left (1,0) and a cell at (2,1)
                    // spanning one column and two rows, the corner is (2,2), so the merged cell
                    // gets ColumnSpan 2 and RowSpan 3.
                    var downRightCell = cells.WithMaxValue(x => (x.Column + x.ColumnSpan - 1) * RowsCount + x.Row + x.RowSpan - 1);
                    topLeftCell.SetColumnSpan((downRightCell.Column + downRightCell.ColumnSpan - 1) - topLeftCell.Column + 1);
                    topLeftCell.SetRownSpan((downRightCell.Row + downRightCell.RowSpan - 1) - topLeftCell.Row + 1);

                    // Every other cell is removed through RemoveCell, so each removal is undone
                    // inside this transaction.
                    cells.Where(x => !ReferenceEquals(x, topLeftCell)).ForEach(RemoveCell);
                }
            }

            return topLeftCell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<StatsTableCellViewModel> UnmergeCells(IList<StatsTableCellViewModel> cells)
        {
            // Splits each spanned cell back to 1x1 as one undoable step; cells already 1x1 are
            // ignored.
            using (var t = new UndoTransaction(UndoRedoManager, "UnmergeCells"))
            {
                var newCells = new List<StatsTableCellViewModel>();
                foreach (var cell in cells.Where(cell => cell.ColumnSpan > 1 || cell.RowSpan > 1))
                {
                    // Passing the cell's own column and row as limits skips only its top-left
                    // position and fills every other covered position with a new cell.
                    newCells.AddRange(RemoveCellConsiderSpan(cell, cell.Column, cell.Row));
                    cell.SetColumnSpan(1);
                    cell.SetRownSpan(1);

                    // The original cell was removed above, so it is reinserted near its grid
                    // neighbours with a fresh undo entry; the result holds the new cells and then
                    // this cell.
                    InsertCell(GetEstimatedCellIndex(cell.Column, cell.Row), cell);

                    newCells.Add(cell);
                }
                return newCells;
            }
        }

        /// <summary>
        /// Finds a list position that keeps Cells roughly in column-then-row order. A cell in the
        /// same column that ends exactly at the given row puts the new cell right after it; for
        /// example, a cell at (3,1) with RowSpan 2 gives res + 1 for (3,3).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetEstimatedCellIndex(int column, int row)
        {
            int res = 0;
            for (; res < Cells.Count; ++res)
            {
                var cell = Cells[res];

                if (column == cell.Column && row == cell.Row + cell.RowSpan)
                    return res + 1;

                // Only a cell whose Row + RowSpan exceeds RowsCount reaches the row-0 check, which
                // places a row-0 cell right after a cell in the column to its left.
                if (cell.Row + cell.RowSpan <= RowsCount)
                    continue;

                if (row == 0 && column == cell.Column + 1)
                    return res + 1;
            }

            // With no match, the cell goes to the end of the list.
            return Cells.Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel GetCell(int column, int row)
        {
            // Returns the first cell whose area covers the position, even when it is a spanned
            // cell anchored elsewhere, or null when none covers it.
            return Cells.FirstOrDefault(it => it.IsUnderArea(column, row));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel ReplaceCell(StatsTableCellViewModel cell)
        {
            // Every cell overlapping the new cell's rectangle is removed, each with its own undo
            // entry, before the new cell is appended.
            var cellsUnderArea = GetCells(new IntRect(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan));

            // ToList copies the query first because RemoveCell changes Cells while it is being
            // enumerated.
            cellsUnderArea.ToList().ForEach(RemoveCell);

            AddCell(cell);

            return cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectCell(int column, int row, bool toSelect = true)
        {
            SelectCell(GetCell(column, row), toSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectCell(StatsTableCellViewModel cell, bool toSelect = true)
        {
            cell.IsSelected = toSelect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectCells(int minColumn, int minRow, int maxColumn, int maxRow, bool toSelect = true)
        {
            // Only cells whose state differs are touched, and the list is built before any change,
            // so the set of touched cells is fixed up front.
            this.GetCells(minColumn, minRow, maxColumn, maxRow).Where(it => it.IsSelected != toSelect).ToList().ForEach(it =>
            {
                it.IsSelected = toSelect;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetCells(IntRect bounds)
        {
            // Right and Bottom are used as exclusive edges and turned into inclusive maxima: X 1
            // with Width 2 gives columns 1 to 2.
            return GetCells(bounds.X, bounds.Y, bounds.Right - 1, bounds.Bottom - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetCells(int minColumn, int minRow, int maxColumn, int maxRow)
        {
            return Cells.Where(it => it.IntersectsWith(minColumn, minRow, maxColumn, maxRow));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnselectAllCells()
        {
            // The loop runs over a snapshot, and SelectedCells is then cleared directly so it ends
            // empty.
            SelectedCells.ToList().ForEach(cell => cell.IsSelected = false);

            SelectedCells.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSizeChanged(double widthDelta, double heightDelta)
        {
            foreach (var cell in Cells)
            {
                // The size change is split evenly between both sides and spread across all columns
                // and rows. A width increase of 40 over 4 columns takes 5 from each cell's left
                // and right padding.
                var padding = cell.Padding.Shift(
                    -widthDelta / 2 / ColumnsCount,
                    -heightDelta / 2 / RowsCount,
                    -widthDelta / 2 / ColumnsCount,
                    -heightDelta / 2 / RowsCount
                );

                // A cell whose padding would stop being positive keeps its old padding, so the
                // resize is skipped for that cell.
                if (!padding.IsPositive())
                    continue;

                cell.Padding = padding;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnWidthChanged(double widthDelta, Directions draggingSide)
        {
            foreach (var cell in Cells)
            {
                // Only the padding on the dragged side is shifted, still by half the delta per
                // column.
                var padding = cell.Padding.Shift(
                     draggingSide == Directions.Left ?
                                    -widthDelta / 2 / ColumnsCount : 0,
                     0,
                     draggingSide == Directions.Right ?
                                    -widthDelta / 2 / ColumnsCount : 0,
                     0
                );

                if (!padding.IsPositive())
                    continue;

                cell.Padding = padding;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHeightChanged(double heightDelta, Directions draggingSide)
        {
            foreach (var cell in Cells)
            {
                // Same rule for height: only the top or bottom padding moves, by half the delta
                // per row.
                var padding = cell.Padding.Shift(
                     0,
                     draggingSide == Directions.Top ?
                                    -heightDelta / 2 / RowsCount : 0,
                     0,
                     draggingSide == Directions.Bottom ?
                                    -heightDelta / 2 / RowsCount : 0
                );

                if (!padding.IsPositive())
                    continue;

                cell.Padding = padding;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel CreateNewCell(int column, int row)
        {
            // New cells hold empty text content and start with their spans at the model's
            // defaults.
            return new StatsTableCellViewModel(this, new StatsTableCell(column, row, new TextCellContent()), UndoRedoManager, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StatsTableCellViewModel> GetWideCells()
        {
            return Cells.Where(x => x.RowSpan > 1 || x.ColumnSpan > 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColumnsCount(int count)
        {
            // The old field value is captured before the change, so undo restores it through the
            // property setter.
            var buf = columnsCount;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(
                (target, obj) =>
                {
                    target.ColumnsCount = buf;
                }),
                 this);
            ColumnsCount = count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRowsCount(int count)
        {
            // Same pattern as SetColumnsCount, for the row count.
            var buf = rowsCount;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableViewModel>(
               (target, obj) =>
               {
                   target.RowsCount = buf;
               }),
                 this);
            RowsCount = count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCellsDefault(int startColumn, int startRow, int endColumn, int endRow)
        {
            // Returns true when every cell overlapping the range has default label and display
            // options; a range with no cells also gives true.
            return
                Cells
                .Where(cell => cell.IntersectsWith(startColumn, startRow, endColumn, endRow))
                .All(
                cell =>
                    cell.Label.IsDefault() &&
                    cell.LabelDisplay.DataDisplayOptions.IsDefault() &&
                    cell.LabelDisplay.DescriptionDisplayOptions.IsDefault() &&
                    cell.ContentDisplay.DataDisplayOptions.IsDefault() &&
                    cell.ContentDisplay.DescriptionDisplayOptions.IsDefault()
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCellViewModel FocusCell(int column, int row)
        {
            // Expects a cell to cover the position, since the result of GetCell is dereferenced
            // without a check.
            var cell = GetCell(column, row);
            cell.IsFocused = true;
            return cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatsTableCellViewModel GetTopRightCell(IList<StatsTableCellViewModel> cells)
        {
            // Takes the smallest Row, then the largest Column among cells on that row. For cells
            // at (0,1), (2,1) and (1,3), the result is (2,1).
            var top = cells.Min(((it) => it.Row));
            return cells.Where((it) =>
            (
                (it.Row == top)
            )).WithMaxValue((it) => it.Column);
        }
    }
}
