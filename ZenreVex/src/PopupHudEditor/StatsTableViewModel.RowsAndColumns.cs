/*
 * Edits a stats table grid: adding and deleting rows and columns, and copying, pasting, clearing
 * and mass-cloning cells. Cells are placed by a top-left Column/Row plus ColumnSpan/RowSpan. Most
 * changes run inside an UndoTransaction, so a nested call such as PasteCells calling AddRow joins
 * the outer undo step. Adding grows the count, shifts cells at or past the index with ShiftCells,
 * then widens spanning cells or adds empty text cells. Deleting shrinks the count, narrows spans,
 * removes cells starting at the index and shifts the rest back. PasteCells anchors on FocusedCell,
 * so a focused cell must exist.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
    {
        #region Cells
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteRowExecute()
        {
            // With no focused cell there is no row to delete, so nothing happens.
            if (FocusedCell != null)
            {
                // Column and row are read before the delete, because DeleteRow removes the focused
                // cell itself.
                int focusColumn = FocusedCell.Column;
                int focusRow = FocusedCell.Row;
                DeleteRow(FocusedCell.Row);
                // The row below moves up into focusRow; if the last row was deleted, focus falls
                // back to the row above. For example, with 3 rows, deleting row 2 finds no cell at
                // row 2 and takes the cell at row 1.
                var focused = GetCell(focusColumn, focusRow) ?? GetCell(focusColumn, focusRow - 1);
                if (focused != null)
                {
                    focused.IsFocused = true;
                }
            }
        }

        /// <summary>
        /// Clones selected cells in one stats table several times (number of choosen filters).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MassCloneExecute()
        {
            // The dialog gets the distinct selected filter ids; a null result ends the method with
            // no change.
            MassCloneDialogResult result = Workflow.Get<IMassCloneDialogService>().ShowDialog(GetSelectedFilterIds().Distinct().ToList());
            if (result == null)
                return;

            // All clones made by the helper form one undo step named "Mass Clone".
            using (new UndoTransaction(UndoRedoManager, "Mass Clone"))
            {
                var cloneHelper = new MassCloneHelper();
                cloneHelper.CloneSelectedCellsInserted(this, result);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearCells(IEnumerable<StatsTableCellViewModel> cells)
        {
            using (new UndoTransaction(UndoRedoManager, "Clear cells"))
            {
                // Every cell's content is cleared in a single undo step.
                cells.ForEach(x => x.Content.Clear());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyCells(IList<StatsTableCellViewModel> cells, bool toCut = false)
        {
            // The minimum column and row give the top-left of the selection; subtracting them puts
            // the copied set at 0,0. For example, cells at (3,5) and (4,6) become (0,0) and (1,1),
            // with 3 and 5 kept in the buffer data.
            int startColumn = cells.Min(c => c.Column);
            int startRow = cells.Min(c => c.Row);
            var retList = cells.Select(x => x.Cell).ToList();
            retList.ForEach(x => x.Column -= startColumn);
            retList.ForEach(x => x.Row -= startRow);
            // The buffer entry also records the cut flag, this table and the original offset.
            Common.Buffer.SetData(new CopyStatsTableCellsData(retList, toCut, this, startColumn, startRow));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PasteCells(IList<StatsTableCell> cells)
        {
            using (new UndoTransaction(UndoRedoManager, "Paste cells"))
            {
                // Width and height come from the largest offsets, which assumes cells start at 0,0
                // as CopyCells leaves them. For example, max column 1 and max row 2 focused at
                // (4,1) give an end of (5,3).
                int copyWidth = cells.Max(x => x.Column) + 1;
                int copyHeight = cells.Max(x => x.Row) + 1;
                int startColumn = FocusedCell.Column;
                int startRow = FocusedCell.Row;
                int endColumn = startColumn + copyWidth - 1;
                int endRow = startRow + copyHeight - 1;

                for (int row = startRow; row <= endRow; row++)
                {
                    // A new row is inserted at each target row where IsCellsDefault is false for
                    // the pasted column range, pushing that content down. The row <= RowsCount
                    // test keeps AddRow from throwing, and RowsCount grows as rows are added.
                    if (!IsCellsDefault(startColumn, row, endColumn, row) && row <= RowsCount)
                    {
                        AddRow(row);
                    }
                }

                // Rows are appended until endRow fits, e.g. endRow 3 needs RowsCount 4.
                while ((endRow + 1) > RowsCount)
                {
                    AddRow(RowsCount);
                }

                // Columns are appended the same way until endColumn fits.
                while ((endColumn + 1) > ColumnsCount)
                {
                    AddColumn(ColumnsCount);
                }

                foreach (StatsTableCell cell in cells)
                {
                    // Each pasted cell is a prototype clone, moved by the focused cell's position.
                    StatsTableCellViewModel cellVm = new StatsTableCellViewModel(this, cell.CloneByProto(), UndoRedoManager);

                    cellVm.Column += startColumn;
                    cellVm.Row += startRow;

                    // Remove cells to be replaced. But only if we insert cell 1x1.
                    if (cellVm.ColumnSpan == 1 && cellVm.RowSpan == 1)
                    {
                        // A 1x1 cell replaces only the cell at its own position.
                        RemoveCell(GetCell(cellVm.Column, cellVm.Row));
                    }
                    else
                    {
                        // A spanning cell removes every cell whose top-left lies inside its span
                        // rectangle.
                        Cells.Where(x => x.Column >= cellVm.Column && x.Column < cellVm.Column + cellVm.ColumnSpan && x.Row >= cellVm.Row &&
                                         x.Row < cellVm.Row + cellVm.RowSpan).ToList().ForEach(RemoveCell);
                    }

                    AddCell(cellVm, true);
                }
            }
        }
        #endregion

        #region Columns
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddColumn(int index)
        {
            using (new UndoTransaction(UndoRedoManager, "Add column"))
            {
                // The count grows before the shift and fill, so the row loop and new cells see the
                // larger table.
                SetColumnsCount(ColumnsCount + 1);

                // Shift all cells that are right of the new column
                ShiftCells(index, 0, 1, 0);

                // Wide cells crossing the new column are extended, the other rows get a new cell
                var cells = Cells.Where(x => x.ColumnSpan > 1).ToList();
                // Tracks cells already widened, so a cell spanning several rows is widened once,
                // not once per row.
                var processedRows = new List<StatsTableCellViewModel>();
                for (int row = 0; row < RowsCount; row++)
                {
                    // Only cells starting left of index and reaching it are found; cells at or
                    // past index were already shifted right.
                    var cell = cells.FirstOrDefault(x => x.Row <= row && (x.Row + x.RowSpan) > row &&
                                                         x.Column < index && (x.Column + x.ColumnSpan) > index);
                    // For a cell already widened, neither branch runs, so no new cell is added
                    // under its span. For example, a cell at column 1 spanning 3 columns and 2
                    // rows, with index 2, gets span 4 on the first row and the second row is
                    // skipped.
                    if (cell != null && !processedRows.Contains(cell))
                    {
                        cell.IncrementColumnSpan(1);
                        processedRows.Add(cell);
                    }
                    else if (cell == null)
                    {
                        // A row not covered by a wide cell gets an empty text cell in the new
                        // column.
                        AddCell(new StatsTableCellViewModel(
                            this,
                            new StatsTableCell(index, row, new TextCellContent()),
                            UndoRedoManager),
                            true);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteColumn(int index)
        {
            using (new UndoTransaction(UndoRedoManager, "Delete column"))
            {
                // Count drops first; spans, removal and shift follow.
                SetColumnsCount(ColumnsCount - 1);

                // Decrement the span of wide cells intersecting column
                GetWideCells().Where(x =>
                    x.Column < index && (x.Column + x.ColumnSpan - 1) >= index).
                    ForEach(cell =>
                    {
                        // A cell starting left of the column and reaching it loses one column of
                        // span. For example, deleting column 2, a cell at column 1 with span 3
                        // keeps span 2.
                        cell.DecrementColumnSpan(1);
                    });

                // An undoListCols action is pushed before the cells of the column are removed.
                UndoRedoManager.Push(ctx => ctx.undoListCols(), this, "");

                // Delete cells in the row that do not extend into other columns.
                // If a cell extends into the deleted column - skip it
                Cells.Where(x => x.Column == index).ToList().ForEach(RemoveCell);

                // Shift all the cells to the column on the left
                ShiftCells(index + 1, 0, -1, 0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteColumns(List<int> indexes)
        {
            // countOfIndexes is how much the column count drops.
            int countOfIndexes = indexes.Count;
            int maxColumn = indexes.Max();

            using (new UndoTransaction(UndoRedoManager, "Delete Columns"))
            {
                // The count drops by the number of indexes at once, so the list is expected to
                // hold no duplicates.
                SetColumnsCount(ColumnsCount - countOfIndexes);

                // Delete cells in the row that do not extend into other columns.
                // If a cell extends into deleted columns - skip it
                Cells.Where(x => indexes.Contains(x.Column)).ToList().ForEach(RemoveCell);

                // Sorting is descending, so shifting the columns right of one index never moves
                // a column that is still to be handled.
                indexes.Sort((a, b) => b.CompareTo(a));

                // Decrement the span of wide cells intersecting rows
                var wideCells = GetWideCells();
                // Going from high to low index, each crossed column narrows the span. For example,
                // a cell at column 0 with span 5, deleting 4 and 3: span 5 reaches 4, becomes 4;
                // span 4 reaches 3, becomes 3.
                foreach (int index in indexes)
                {
                    wideCells.Where(x => x.Column < index && (x.Column + x.ColumnSpan - 1) >= index)
                    .ForEach(cell => cell.DecrementColumnSpan());
                }
                // The count, cells and spans were handled above; only the columns right of each
                // deleted index are shifted here.
                indexes.ForEach((i) =>
                {
                    // One undoListCols action is pushed per deleted column before its shift. For
                    // example, deleting 1 and 3 from 5 columns moves column 4 to 3, then columns 2
                    // and 3 to 1 and 2.
                    UndoRedoManager.Push(ctx => ctx.undoListCols(), this, "");
                    ShiftCells(i + 1, 0, -1, 0);
                });
            }
        }
        #endregion

        #region Rows
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddRow(int index)
        {
            // index may equal RowsCount, which appends a row at the bottom; anything larger
            // throws.
            if (index > RowsCount)
            {
                throw new InvalidOperationException($"Trying to add row with {nameof(index)} = {index} into table with RowCount = {RowsCount}");
            }
            using (new UndoTransaction(UndoRedoManager, "Add row"))
            {
                // The count grows before the shift and fill, so new cells fall inside the table.
                SetRowsCount(RowsCount + 1);

                // Shift all cells that are under the new row
                ShiftCells(0, index, 0, 1);

                var cells = Cells.Where(x => x.RowSpan > 1).ToList();
                // Tracks cells already made taller, so a cell spanning several columns grows once.
                var processedColumns = new List<StatsTableCellViewModel>();
                for (int i = 0; i < ColumnsCount; i++)
                {
                    // Only cells starting above index and reaching it are found; cells at or below
                    // it were already shifted down.
                    var cell = cells.FirstOrDefault(x => x.Column <= i && (x.Column + x.ColumnSpan) > i &&
                                                         x.Row < index && (x.Row + x.RowSpan) > index);
                    if (cell != null && !processedColumns.Contains(cell))
                    {
                        cell.IncrementRowSpan(1);
                        processedColumns.Add(cell);
                    }
                    else if (cell == null)
                    {
                        // Each column not covered by a tall cell gets an empty text cell in the
                        // new row.
                        AddCell(new StatsTableCellViewModel(
                                this,
                                new StatsTableCell(i /* column */, index  /* row */, new TextCellContent()),
                                UndoRedoManager),
                                true);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteRow(int index)
        {
            using (new UndoTransaction(UndoRedoManager, "Delete row"))
            {
                SetRowsCount(RowsCount - 1);

                // A cell starting above the row and reaching it loses one row of span.
                GetWideCells().Where(x => x.Row < index && (x.Row + x.RowSpan - 1) >= index).ForEach(cell =>
                {
                    cell.DecrementRowSpan();
                });

                // An undoListRows action is pushed before the cells of the row are removed.
                UndoRedoManager.Push(ctx => ctx.undoListRows(), this, "");

                // Cells starting at the row are removed; those below then move up one.
                Cells.Where(x => x.Row == index).ToList().ForEach(RemoveCell);

                ShiftCells(0, index + 1, 0, -1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteRows(List<int> indexes)
        {
            // countOfIndexes is how much the row count drops.
            int countOfIndexes = indexes.Count;
            int maxRow = indexes.Max();

            using (new UndoTransaction(UndoRedoManager, "Delete Rows"))
            {
                SetRowsCount(RowsCount - countOfIndexes);

                // Delete cells in the row that do not extend into other rows.
                // If cell extends other rows - skip it
                Cells.Where(x => indexes.Contains(x.Row)).ToList().ForEach(RemoveCell);

                // As in DeleteColumns, sorting is descending so each shift leaves the rows still
                // to be handled in place.
                indexes.Sort((a, b) => b.CompareTo(a));

                // Decrement the span of wide cells intersecting rows
                var wideCells = GetWideCells();
                // As in DeleteColumns, descending order lets a cell crossing several deleted rows
                // shrink once per row.
                foreach (int index in indexes)
                {
                    wideCells.Where(x => x.Row < index && (x.Row + x.RowSpan - 1) >= index)
                    .ForEach(cell => cell.DecrementRowSpan());
                }
                indexes.ForEach((i) =>
                {
                    // One undoListRows action is pushed per deleted row before its shift.
                    UndoRedoManager.Push(ctx => ctx.undoListRows(), this, "");
                    ShiftCells(0, i + 1, 0, -1);
                });
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShiftCells(int startColumn, int startRow, int dx, int dy)
        {
            // The undo action is the inverse shift, pushed before any cell moves. For example,
            // ShiftCells(0,3,0,1) moves rows 3 and below down, and its undo is
            // ShiftCells(0,4,0,-1), which moves them back.
            UndoRedoManager.Push(ctx => ctx.ShiftCells(startColumn + dx, startRow + dy, -dx, -dy), this, "");
            // Cells are picked only by their top-left corner, so a cell starting before
            // startColumn or startRow stays put even if its span reaches the shifted area.
            foreach (StatsTableCellViewModel cell in Cells.Where(x => (x.Column >= startColumn && x.Row >= startRow)))
            {
                cell.Column += dx;
                cell.Row += dy;
            }
        }
    }
}
