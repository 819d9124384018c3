using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The table's construction, the commands' actions and checks that InitializeCommands names,
    /// editing and cloning the entities in cells, and the handlers of the cells' events.
    /// </summary>
    public partial class StatsTableViewModel
    {
        /// <summary>
        /// Cells are added through AddCell, so the table follows their focus, selection, display
        /// options and highlight; adding them pushes no undo.
        /// </summary>
        public StatsTableViewModel(StatsTable model, UndoRedoManager undoRedoManager, object parent)
            : base(model, false, parent)
        {
            UndoRedoManager = undoRedoManager;
            Cells = new ObservableCollection<StatsTableCellViewModel>();
            SelectedCells = new ObservableCollection<StatsTableCellViewModel>();
            SelectedCells.CollectionChanged += OnSelectedCellsCollectionChanged;
            HighlightedCells = new List<StatsTableCellViewModel>();
            InitializeCommands();
            RecreateAlignmentDialog();

            RowsCount = model.RowCount;
            ColumnsCount = model.ColumnCount;
            DisplayAsTableInHud = model.DisplayAsTableInHud;
            model.Cells.ForEach(AddCell);
        }

        #region Commands

        private void AddColumnLeft()
        {
            AddAddColumnLeft();
        }

        private void AddColumnRight()
        {
            AddAddColumnRight();
        }

        /// <summary>
        /// A table keeps at least one column.
        /// </summary>
        private bool CanDeleteColumn()
        {
            return CanRemoveCell();
        }

        /// <summary>
        /// Deletes every column holding a selected cell.
        /// </summary>
        private void DeleteColumns()
        {
            AddRemoveColumn();
        }

        private bool CanDeleteColumns()
        {
            return CanRemoveColumn();
        }

        private void AddRowAbove()
        {
            AddAddRowTop();
        }

        private bool CanAddRowAbove()
        {
            return CanAddRowTop();
        }

        private void AddRowBelow()
        {
            AddAddRowBottom();
        }

        private bool CanAddRowBelow()
        {
            return CanAddRowBottom();
        }

        /// <summary>
        /// A table keeps at least one row.
        /// </summary>
        private bool CanDeleteRow()
        {
            return CanRemoveRowCell();
        }

        /// <summary>
        /// Deletes every row holding a selected cell.
        /// </summary>
        private void DeleteRows()
        {
            AddRemoveRow();
        }

        private bool CanDeleteRows()
        {
            return CanRemoveRowSelected();
        }

        private void MergeCells()
        {
            AddMergeCells();
        }

        private void UnmergeCells()
        {
            AddUnmergeCells();
        }

        private bool CanUnmergeCells()
        {
            return CanUnmergeCell();
        }

        private void Copy()
        {
            AddCopy();
        }

        /// <summary>
        /// Copies the selected cells to be cleared when they are pasted.
        /// </summary>
        private void Cut()
        {
            CopyCells(SelectedCells, true);
        }

        private bool CanCut()
        {
            return CanCopy();
        }

        /// <summary>
        /// The focused cell has a style to copy.
        /// </summary>
        private bool CanCopyStyle()
        {
            return FocusedCell != null && FocusedCell.HasStyle();
        }

        private void ClearExecute()
        {
            AddClearCellContent();
        }

        private bool CanClear()
        {
            return CanClearStyle();
        }

        private bool CanAddPostflopDiagram()
        {
            return CanAddDiagram();
        }

        /// <summary>
        /// The selected cells hold filters to mass-clone.
        /// </summary>
        private bool CanClone()
        {
            return GetSelectedFilterIds().Any();
        }

        private void AddNotesIconExecute(StatsTableCellViewModel cell)
        {
            cell.SetContent(new NotesIconCellContentViewModel(new NotesIconCellContent(), UndoRedoManager, cell));
        }

        private void AddNicknameExecute(StatsTableCellViewModel cell)
        {
            AddAddNickname(cell);
        }

        private void AddCashWinRateExecute(StatsTableCellViewModel cell)
        {
            AddAddCashWinRate(cell);
        }

        #endregion

        #region Entities in cells

        /// <summary>
        /// The content may be replaced or its entity edited, unless the entity comes from a pack
        /// (locked).
        /// </summary>
        private bool IsAllowedToChangeEntityContent(ViewModelBase content)
        {
            return !(content is IMultiEntityContainer container) || !IsLocked(container);
        }

        private static bool IsLocked(IMultiEntityContainer container)
        {
            switch (container)
            {
                case StatCellContentViewModel<Filter> filter:
                    return filter.Content?.IsLocked == true;
                case StatCellContentViewModel<Badge> badge:
                    return badge.Content?.IsLocked == true;
                case StatCellContentViewModel<ExpressionStat> expressionStat:
                    return expressionStat.Content?.IsLocked == true;
                default:
                    return false;
            }
        }

        /// <param name="asDialog">Waits for the editor to close and then shows the saved filter in
        /// the cell; otherwise opens the editor and returns.</param>
        private void EditFilter(Filter filter, bool asDialog, StatsTableCellViewModel cell)
        {
            EditEntity(filter, asDialog, new[] { cell });
        }

        /// <param name="refreshTable">Shows the edited badge anew in every cell of the table that
        /// holds it, not only in the given cell.</param>
        private void EditBadge(Badge badge, bool asDialog, StatsTableCellViewModel cell, bool refreshTable)
        {
            EditEntity(badge, asDialog, refreshTable ? GetCellsHolding<Badge>(badge.Id).ToArray() : new[] { cell });
        }

        private void EditExpressionStat(ExpressionStat expressionStat, bool asDialog, StatsTableCellViewModel cell)
        {
            EditEntity(expressionStat, asDialog, new[] { cell });
        }

        private void EditEntity<T>(T entity, bool asDialog, IEnumerable<StatsTableCellViewModel> cellsToRefresh) where T : MultiEntity
        {
            if (entity == null)
                return;
            if (!asDialog)
            {
                EditEntity(entity);
                return;
            }
            if (Workflow.Get<IMultiEntityEditorService<T>>().ShowEditorDialog(entity) == null)
                return;
            foreach (StatsTableCellViewModel cell in cellsToRefresh)
                cell.Content?.RaisePropertyChanged("Content");
        }

        /// <param name="replace">The clone also takes the filter's place in the table's other cells.</param>
        private void CloneFilter(Filter filter, StatsTableCellViewModel cell, bool replace = false)
        {
            CloneEntity(filter, cell, replace, clone => new FilterCellContentViewModel(new StatCellContent<Filter>(clone), UndoRedoManager, null));
        }

        private void CloneBadge(Badge badge, StatsTableCellViewModel cell, bool replace)
        {
            CloneEntity(badge, cell, replace, clone => new BadgeCellContentViewModel(new BadgeCellContent(clone), true, null));
        }

        private void CloneExpressionStat(ExpressionStat expressionStat, StatsTableCellViewModel cell, bool replace = false)
        {
            CloneEntity(expressionStat, cell, replace, clone => new ExpressionStatCellContentViewModel(new StatCellContent<ExpressionStat>(clone), UndoRedoManager, null));
        }

        /// <summary>
        /// Stores a copy of the entity under a new id, puts it into the cell (and, with replace, into
        /// the other cells holding the entity) as one undo step, and opens it in its editor.
        /// </summary>
        private void CloneEntity<T>(T entity, StatsTableCellViewModel cell, bool replace, System.Func<T, ViewModelBase> createContent) where T : MultiEntity
        {
            if (entity == null)
                return;
            var factory = Workflow.Get<Factory<T>>();
            T clone = factory.CloneObject(entity);
            clone.Id = IdHelper.GenerateUniqueId();
            clone = factory.CreateObject(clone);

            var cells = replace ? GetCellsHolding<T>(entity.Id).Union(new[] { cell }).ToList() : new List<StatsTableCellViewModel> { cell };
            using (new UndoTransaction(UndoRedoManager, "Clone"))
            {
                cells.ForEach(x => x.SetContent(createContent(clone)));
            }
            EditEntity(clone);
        }

        private IEnumerable<StatsTableCellViewModel> GetCellsHolding<T>(int entityId) where T : MultiEntity
        {
            return Cells.Where(x => x.Content is StatCellContentViewModel<T> content && content.EntityId == entityId);
        }

        #endregion

        #region Cell events

        private void OnCellGotFocus(StatsTableCellViewModel cell)
        {
            OnCellFocused(cell);
        }

        private void OnCellLostFocus(StatsTableCellViewModel cell)
        {
            OnCellUnfocused(cell);
        }

        private void OnCellSelected(StatsTableCellViewModel cell)
        {
            OnCellSelectionChanged(cell);
        }

        /// <summary>
        /// A selected cell's display options decide the marker on the selection.
        /// </summary>
        private void OnCellDisplayOptionsChanged(StatsTableCellViewModel cell)
        {
            if (cell.IsSelected)
                UpdateDisplayOptionsMarkerOnSelection();
        }

        private void OnCellIsHighLightedChanged(StatsTableCellViewModel cell)
        {
            ProcessHighlightCell(cell);
        }

        /// <summary>
        /// Undo step of a column deletion, run once the column's cells are back: the table's
        /// layout is drawn again.
        /// </summary>
        private void undoListCols()
        {
            RaisePropertyChanged(nameof(ColumnsCount));
            RaisePropertyChanged(nameof(Cells));
        }

        /// <summary>
        /// Undo step of a row deletion, as undoListCols.
        /// </summary>
        private void undoListRows()
        {
            RaisePropertyChanged(nameof(RowsCount));
            RaisePropertyChanged(nameof(Cells));
        }

        #endregion
    }
}
