using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor {
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver,
        IMultipleFiltersContainer, IMassCloneable, IKeyboardScope {

        /// <summary>
        /// Yields the FilterId of each cell whose Content implements IFilterContainer and skips
        /// every other cell; the query is lazy, so it reflects Cells at the time it is enumerated.
        /// </summary>
        public IEnumerable<int> GetFilterIds() {
            return Cells
                .Select(virtualTableCellViewModel => virtualTableCellViewModel.Content)
                .OfType<IFilterContainer>().Select(x=>x.FilterId);
        }

        public IEnumerable<int> GetSelectedFilterIds() {
            return SelectedCells
                .Select(virtualTableCellViewModel => virtualTableCellViewModel.Content)
                .OfType<IFilterContainer>().Select(x=>x.FilterId);
        }

        /// <summary>
        /// Clones the model's cells through massCloneHelper using dialogResult, then wraps them in
        /// a new view model that shares this UndoRedoManager under the given parent.
        /// </summary>
        public ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper) {
            return new StatsTableViewModel(massCloneHelper.CloneCells(GetModel().Cells, dialogResult, false), UndoRedoManager, parent);
        }

        /// <summary>
        /// Either throws or returns true, never false, so callers can use it inside a boolean
        /// expression as an assertion.
        /// </summary>
        public bool CheckOverlay() {
            if (HasOverlayedCells()) {
                throw new InvalidOperationException("Last operation caused overlay of two or more cells");
            }

            return true;
        }

        /// <summary>
        /// Compares each unordered pair once (j starts after i); with three cells it tests (0,1),
        /// (0,2), (1,2). With fewer than two cells the outer loop never runs and the result is
        /// false.
        /// </summary>
        public bool HasOverlayedCells() {
            for (int i = 0; i < Cells.Count - 1; i++) {
                var cellView = Cells[i];

                for (int j = i + 1; j < Cells.Count; j++) {
                    var cellModel = Cells[j];

                    if (cellView.Intersects(cellModel.Column, cellModel.Row, cellModel.ColumnSpan, cellModel.RowSpan)) {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Keeps HighlightedCells in line with the cell's IsHighLighted flag: adds it only when it
        /// is highlighted and absent, so no duplicates are added; removes it when not highlighted;
        /// a highlighted cell already present is left alone.
        /// </summary>
        private void ProcessHighlightCell(StatsTableCellViewModel newCell) {
            if (!HighlightedCells.Contains(newCell) && newCell.IsHighLighted) {
                HighlightedCells.Add(newCell);
                return;
            }

            if (!newCell.IsHighLighted) {
                HighlightedCells.RemoveIfExists(newCell);
            }
        }

        public void UnhighlightAllCells() {
            // Iterates over a ToList copy, so the loop does not depend on HighlightedCells staying
            // unchanged if clearing a flag leads to removal from it.
            HighlightedCells.ToList().ForEach(x => x.IsHighLighted = false);
        }

        /// <summary>
        /// The two checks are independent rather than else-branches; Delete clears the selected
        /// cells' content, and Alt+X clones and replaces the focused cell only when the command
        /// allows it.
        /// </summary>
        public void OnKeyPressed(System.Windows.Input.KeyEventArgs e) {
            if (e.Key == Key.Delete) {
                ClearCells(SelectedCells);
            }
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.Key == Key.X && CloneAndReplaceCommand.CanExecute(FocusedCell)) {
                CloneAndReplaceCommand.Execute(FocusedCell);
            }
        }

        /// <summary>
        /// Returns true when the key was handled. If Ctrl+X/V/C is pressed but its command cannot
        /// execute, control falls through to the arrow handling below and ends up returning false.
        /// </summary>
        bool IKeyboardScope.OnKeyPressed(KeyEventArgs e) {
            if (Keyboard.Modifiers == ModifierKeys.Control) {
                if (e.Key == Key.X && CutCommand.CanExecute(null)) {
                    CutCommand.Execute(null);
                    return true;
                } else if (e.Key == Key.V && PasteCommand.CanExecute(null)) {
                    PasteCommand.Execute(null);
                    return true;
                } else if (e.Key == Key.C && CopyCommand.CanExecute(null)) {
                    CopyCommand.Execute(null);
                    return true;
                }
            }

            // Non-arrow keys, or no focused cell to move from, are reported as unhandled.
            if (!KeyExtensions.IsArrow(e.Key) || FocusedCell == null) {
                return false;
            }

            StatsTableCellViewModel newFocusedCell = null;

            if (e.Key == Key.Up) {
                newFocusedCell = GetUpperNeightbour(FocusedCell);
            } else if (e.Key == Key.Right) {
                newFocusedCell = GetRightNeightbour(FocusedCell);
            } else if (e.Key == Key.Down) {
                newFocusedCell = GetBottomNeightbour(FocusedCell);
            } else if (e.Key == Key.Left) {
                newFocusedCell = GetLeftNeightbour(FocusedCell);
            }

            // No cell at the adjacent position (table edge, or a spot covered by a spanned cell)
            // leaves focus unchanged and reports the key as unhandled.
            if (newFocusedCell != null) {
                FocusCell(newFocusedCell.Column, newFocusedCell.Row);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Neighbours match only a cell whose own Column and Row equal the adjacent coordinates, so
        /// a position inside another cell's span yields null.
        /// </summary>
        public StatsTableCellViewModel GetLeftNeightbour(StatsTableCellViewModel cell) {
            return Cells.FirstOrDefault(x => x.Column == cell.Column - 1 && x.Row == cell.Row);
        }
        public StatsTableCellViewModel GetUpperNeightbour(StatsTableCellViewModel cell) {
            return Cells.FirstOrDefault(x => x.Column == cell.Column && x.Row == cell.Row - 1);
        }
        /// <summary>
        /// Looks at Column + 1, not past the span; for a cell at column 3 spanning two columns,
        /// column 4 is its own span, so no other cell starts there unless cells overlap.
        /// </summary>
        public StatsTableCellViewModel GetRightNeightbour(StatsTableCellViewModel cell) {
            return Cells.FirstOrDefault(x => x.Column == cell.Column + 1 && x.Row == cell.Row);
        }
        public StatsTableCellViewModel GetBottomNeightbour(StatsTableCellViewModel cell) {
            return Cells.FirstOrDefault(x => x.Column == cell.Column && x.Row == cell.Row + 1);
        }

        /// <summary>
        /// Wraps the model cell in a new cell view model bound to this table and the shared undo
        /// manager before adding it.
        /// </summary>
        private void AddCell(StatsTableCell cell) {
            AddCell(new StatsTableCellViewModel(this, cell, UndoRedoManager, false), false);
        }

        /// <summary>
        /// Returns true only when at least one selected cell holds a postflop diagram.
        /// </summary>
        private bool CanRemoveRow() {
            return SelectedCells.Any(x => x.HasPostflopDiagram());
        }
        /// <summary>
        /// Inserting at the focused cell's own column places the new column to its left.
        /// </summary>
        private void AddAddColumnLeft() {
            AddColumn(FocusedCell.Column);
        }

        private bool CanAddColumnLeft() {
            return FocusedCell != null && FocusedCell.Column <= FocusedCell.ParentTable.ColumnsCount;
        }

        /// <summary>
        /// Column + 1 + ColumnSpan - 1 equals Column + ColumnSpan, the first column after the span;
        /// a cell at column 2 spanning 3 inserts at column 5.
        /// </summary>
        private void AddAddColumnRight() {
            AddColumn(FocusedCell.Column + 1 + FocusedCell.ColumnSpan - 1);
        }

        private bool CanAddColumnRight() {
            // The index may equal ColumnsCount, which allows appending after the last column.
            return FocusedCell != null && FocusedCell.Column + 1 + FocusedCell.ColumnSpan - 1 <= FocusedCell.ParentTable.ColumnsCount;
        }

        private bool CanRemoveCell() {
            return FocusedCell != null && ColumnsCount > 1;
        }

        private void AddRemoveColumn() {
            // Passes the selected cells reduced to one per distinct Column, so a column is not
            // handed to DeleteColumns twice.
            DeleteColumns(SelectedCells.Distinct(x => x.Column).ToList());
        }

        private bool CanRemoveColumn() {
            // Requires more than one selected cell; a single selected cell disables this command.
            return SelectedCells != null && SelectedCells.Count > 1;
        }

        private void AddAddRowTop() {
            AddRow(FocusedCell.Row);
        }
        
        private bool CanAddRowTop() {
            return FocusedCell != null && FocusedCell.Row <= FocusedCell.ParentTable.RowsCount;
        }
        
        private void AddAddRowBottom() {
            // Same arithmetic as for columns: a cell at row 1 spanning 2 inserts at row 3, just
            // below its span.
            AddRow(FocusedCell.Row + 1 + FocusedCell.RowSpan - 1);
        }
        
        private bool CanAddRowBottom() {
            return FocusedCell != null && FocusedCell.Row + 1 + FocusedCell.RowSpan - 1 <= FocusedCell.ParentTable.RowsCount;
        }
        
        private bool CanRemoveRowCell() {
            return FocusedCell != null && RowsCount > 1;
        }
        
        private void AddRemoveRow() {
            DeleteRows(SelectedCells.Distinct(x => x.Row).ToList());
        }
        
        private bool CanRemoveRowSelected() {
            return SelectedCells != null && SelectedCells.Count > 1;
        }
        
        private void AddMergeCells() {
            MergeCells(SelectedCells.ToList());
        }
        
        private bool CanMergeCells() {
            // Merging needs at least two selected cells that IsCellsMakeRectangle accepts.
            return SelectedCells != null && SelectedCells.Count > 1 && IsCellsMakeRectangle(SelectedCells);
        }
        
        private void AddUnmergeCells() {
            UnmergeCells(SelectedCells.ToList());
        }
        
        private bool CanUnmergeCell() {
            // Enabled when any selected cell spans more than one column or row.
            return !IsSelectionEmpty && SelectedCells.Any(x => x.ColumnSpan > 1 || x.RowSpan > 1);
        }
        
        private void AddCopy() {
            // The false flag distinguishes this from AddCopyStyle, which passes true to CopyCells.
            CopyCells(SelectedCells, false);
        }
        
        private bool CanCopy() {
            return SelectedCells.Count > 0;
        }
        
        private void AddCopyStyle() {
            CopyCells(SelectedCells, true);
        }

        private bool CanCopyCellStyle() {
            return SelectedCells.Count > 0;
        }
        
        private bool CanPaste() {
            // Paste needs cell data in the shared Buffer and a focused cell as the target.
            return ZenreVex.Common.Buffer.GetData<CopyStatsTableCellsData>() != null && FocusedCell != null;
        }

        private bool CanPasteStyle() {
            return FocusedCell != null && ZenreVex.Common.Buffer.HasData<CellStyle>();
        }

        private bool CanClearCellContent() {
            return SelectedCells.Count > 0;
        }

        private void AddClearCellContent() {
            ClearCells(SelectedCells);
        }

        private bool CanClearStyle() {
            return SelectedCells.Count > 0;
        }

        private bool CanAddDiagram() {
            return FocusedCell != null;
        }

        private void AddAddNickname(StatsTableCellViewModel cell) {
            // Nickname and cash win-rate contents are assigned to Content with the cell as owner,
            // whereas text content goes through SetContent with the table as owner.
            cell.Content = new NicknameCellContentViewModel(new NicknameCellContent(), UndoRedoManager, cell, true);
        }

        private void AddAddCashWinRate(StatsTableCellViewModel cell) {
            cell.Content = new CashWinRateContentViewModel(new CashWinRateCellContent(), UndoRedoManager, cell, true);
        }

        private void AddAddText(StatsTableCellViewModel cell) {
            cell.SetContent(new TextCellContentViewModel(new TextCellContent(), UndoRedoManager, this, true));
        }
        
        private void AddRemoveColumn(int column) {
            // Moves every cell from column + 1 onward one column left with rows unchanged;
            // removing column 2 shifts cells from column 3 to column 2.
            ShiftCells(column + 1, 0, -1, 0);
        }

        private void AddRemoveRow(int row) {
            ShiftCells(0, row + 1, 0, -1);
        }

        private void AddRemoveCell(StatsTableCellViewModel cell) {
            // Passes the last column and row the cell covers; a cell at (1,1) spanning 2 columns
            // and 3 rows gives (2,3).
            RemoveCellConsiderSpan(cell, cell.Column + cell.ColumnSpan - 1, cell.Row + cell.RowSpan - 1);
        }

        private bool CanRemoveRow(StatsTableCellViewModel cell) {
            // Both remove checks accept a cell only when its origin lies inside the current column
            // and row counts.
            return cell.Column < ColumnsCount && cell.Row < RowsCount;
        }

        private bool CanRemoveColumn(StatsTableCellViewModel cell) {
            return cell.Column < ColumnsCount && cell.Row < RowsCount;
        }
        
        private void IncreaseActualSize(StatsTableCellViewModel cellViewModel) {
            // Adds both dimensions of the cell to the table's accumulated actual size.
            ActualHeight += cellViewModel.ActualHeight;
            ActualWidth += cellViewModel.ActualWidth;
        }

        private void AlignmentDialog_AlignmentChanged(object sender, EventArgs e) {
            // One transaction wraps the whole loop, so a single undo reverts the alignment on
            // every selected cell; the value is read from the table's dialog and applied to each
            // cell's own dialog.
            using (new UndoTransaction(UndoRedoManager, "Set alignment")) {
                SelectedCells.ForEach(cell => {
                    cell.AlignmentDialog.SetAlignment(AlignmentDialog.GetVerticalAlignment(), AlignmentDialog.GetHorizontalAlignment());
                });
            }
        }
    }
}
