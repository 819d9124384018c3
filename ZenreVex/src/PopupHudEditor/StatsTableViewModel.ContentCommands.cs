namespace ZenreVex.PopupHudEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using global::Common;
    using global::Common.ObjectCopier;
    using ZenreVex.Analytics;
    using ZenreVex.Common;
    using Buffer = ZenreVex.Common.Buffer;
    using ZenreVex.Common.UndoRedo.Zenmenia;
    using ZenreVex.Model;
    using ProtoBuf;

    /// <summary>
    /// Модель таблицы статистики.
    /// </summary>
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
    {
        /// <summary>
        /// Создает команды таблицы.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeCommands()
        {
            // If the check fails, no commands are created and every command property stays null,
            // so the bound menu items do nothing.
            if (!ProtectionGuard.Instance.IsAllowed(604))
            {
                return;
            }

            AddNotesIconCommand = new RelayCommand<StatsTableCellViewModel>(AddNotesIconExecute);

            AddNicknameCommand = new RelayCommand<StatsTableCellViewModel>(AddNicknameExecute);
            AddCashWinRateCommand = new RelayCommand<StatsTableCellViewModel>(AddCashWinRateExecute);
            // This command stays disabled unless the license turns on the hands counter feature.
            // The other Add commands have no such check.
            AddHandsCounterCommand = new RelayCommand<StatsTableCellViewModel>(AddHandsCounterExecute, cell => LicenseHelper.IsFeatureEnabled(Feature.HandsCounter));

            AddColumnLeftCommand = new RelayCommand(AddColumnLeft, CanAddColumnLeft);
            AddColumnRightCommand = new RelayCommand(AddColumnRight, CanAddColumnRight);
            DeleteColumnCommand = new RelayCommand(DeleteColumnExecute, CanDeleteColumn);
            DeleteColumnsCommand = new RelayCommand(DeleteColumns, CanDeleteColumns);
            AddRowAboveCommand = new RelayCommand(AddRowAbove, CanAddRowAbove);
            AddRowBelowCommand = new RelayCommand(AddRowBelow, CanAddRowBelow);
            DeleteRowCommand = new RelayCommand(DeleteRowExecute, CanDeleteRow);
            DeleteRowsCommand = new RelayCommand(DeleteRows, CanDeleteRows);
            MergeCellsCommand = new RelayCommand(MergeCells, CanMergeCells);
            UnmergeCellsCommand = new RelayCommand(UnmergeCells, CanUnmergeCells);
            CopyCommand = new RelayCommand(Copy, CanCopy);
            CutCommand = new RelayCommand(Cut, CanCut);
            PasteCommand = new RelayCommand(PasteExecute, CanPaste);
            CopyStyleCommand = new RelayCommand(CopyStyleExecute, CanCopyStyle);
            PasteStyleCommand = new RelayCommand(PasteStyleExecute, CanPasteStyle);
            ClearCommand = new RelayCommand(ClearExecute, CanClear);
            AddPostflopDiagramCommand = new RelayCommand(AddPostflopDiagramExecute, CanAddPostflopDiagram);

            // Creating and inserting are allowed only for a non-null cell whose current content
            // may be changed. The same check guards Edit, Clone and CloneAndReplace.
            CreateFilterCommand = new RelayCommand<StatsTableCellViewModel>(CreateFilterExecute, cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));
            CreateBadgeCommand = new RelayCommand<StatsTableCellViewModel>(CreateBadgeExecute, cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));
            CreateExpressionStatCommand = new RelayCommand<StatsTableCellViewModel>(CreateExpressionStatExecute, cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));
            InsertFilterCommand = new RelayCommand<StatsTableCellViewModel>(InsertFilterExecute, cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));
            InsertBadgeCommand = new RelayCommand<StatsTableCellViewModel>(InsertBadgeExecute, cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));
            InsertExpressionStatCommand = new RelayCommand<StatsTableCellViewModel>(InsertExpressionStatExecute, cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));

            EditCommand = new RelayCommand<StatsTableCellViewModel>(
                cell =>
                {
                    // Content of any other type (notes, nickname, win rate, hands counter,
                    // diagram) falls through without doing anything. The Clone and CloneAndReplace
                    // commands below behave the same way.
                    if (cell.Content is StatCellContentViewModel<Filter> filterCellContent)
                    {
                        EditFilter(filterCellContent.Content as Filter, true, cell);
                    }
                    else if (cell.Content is StatCellContentViewModel<Badge> badgeCellContent)
                    {
                        // The final false argument is passed here, while CloneAndReplace passes
                        // true for the badge instead. Edit and plain Clone leave the other cells
                        // in the table unchanged.
                        EditBadge(badgeCellContent.Content as Badge, true, cell, false);
                    }
                    else if (cell.Content is StatCellContentViewModel<ExpressionStat> exprStatCellContent)
                    {
                        EditExpressionStat(exprStatCellContent.Content as ExpressionStat, true, cell);
                    }
                },
                cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));

            CloneCommand = new RelayCommand<StatsTableCellViewModel>(
                cell =>
                {
                    if (cell.Content is StatCellContentViewModel<Filter> filterCellContent)
                    {
                        CloneFilter(filterCellContent.Content as Filter, cell);
                    }
                    else if (cell.Content is StatCellContentViewModel<Badge> badgeCellContent)
                    {
                        CloneBadge(badgeCellContent.Content as Badge, cell, false);
                    }
                    else if (cell.Content is StatCellContentViewModel<ExpressionStat> exprStatCellContent)
                    {
                        CloneExpressionStat(exprStatCellContent.Content as ExpressionStat, cell);
                    }
                },
                cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));

            CloneAndReplaceCommand = new RelayCommand<StatsTableCellViewModel>(
                cell =>
                {
                    if (cell.Content is StatCellContentViewModel<Filter> filterCellContent)
                    {
                        CloneFilter(filterCellContent.Content as Filter, cell, true);
                    }
                    else if (cell.Content is StatCellContentViewModel<Badge> badgeCellContent)
                    {
                        CloneBadge(badgeCellContent.Content as Badge, cell, true);
                    }
                    else if (cell.Content is StatCellContentViewModel<ExpressionStat> exprStatCellContent)
                    {
                        CloneExpressionStat(exprStatCellContent.Content as ExpressionStat, cell, true);
                    }
                },
                cell => cell != null && IsAllowedToChangeEntityContent(cell.Content));
        }

        /// <summary>
        /// Gets команду массового клонирования ячеек
        /// </summary>
        public ICommand MassCloneCommand
        {
            // Each read returns a new command instance, unlike the other commands, which are
            // created once in InitializeCommands.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand(MassCloneExecute, CanClone); }
        }

        /// <summary>
        /// Gets or sets команда для вставки фильтра в ячейку
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> InsertFilterCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return insertFilterCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { insertFilterCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для вставки бейджа в ячейку
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> InsertBadgeCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return insertBadgeCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { insertBadgeCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для вставки стат-выражения в ячейку
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> InsertExpressionStatCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return insertExpressionStatCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { insertExpressionStatCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для клонирования фильтра, бейджа или стат-выражения, находящегося в ячейке
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> CloneCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cloneCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { cloneCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для клонирования фильтра с заменой на него всех других ячеек таблицы
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> CloneAndReplaceCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cloneAndReplaceCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { cloneAndReplaceCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для редактирования фильтра, бейджа или стат-выражения, находящегося в ячейке
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> EditCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return editCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { editCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для добавления картинки-постфлоп-дерева (activity diagram) в таблицу статистики
        /// </summary>
        public ICommand AddPostflopDiagramCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return addPostflopDiagramCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { addPostflopDiagramCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для создания ячейки с заметкой.
        /// Заметка всплывает на тултипе на худе
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> AddNotesIconCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return addNotesIconCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { addNotesIconCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для создания ячейки с обзовательством активного оппонента.
        /// Обзовательство всплывает на тултипе на худе
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> AddNicknameCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return addNicknameCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { addNicknameCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда для создания ячейки с кэш винрейтом активного оппонента.
        /// Всплывает на тултипе на худе
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> AddCashWinRateCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return addCashWinRateCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { addCashWinRateCommand = value; }
        }

        /// <summary>
        /// Gets or sets команда создания HandsCounter-а
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> AddHandsCounterCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return addHandsCounterCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { addHandsCounterCommand = value; }
        }

        /// <summary>
        /// Вставка скопированных ячеек.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PasteExecute()
        {
            // Paste stops early when the check fails, before the buffer is read.
            if (!ProtectionGuard.Instance.IsAllowed(608))
            {
                return;
            }

            var cellsData = Buffer.GetData<CopyStatsTableCellsData>();
            if (cellsData == null)
            {
                return;
            }

            // A buffer holding no copied cells leaves the table unchanged and opens no undo
            // transaction.
            using (new UndoTransaction(UndoRedoManager, "PasteExecute"))
            {
                // The source is cleared before the cells are pasted. When cutting and pasting
                // inside the same table, the pasted region can overlap the source cells, and rows
                // inserted by the paste can move them; clearing first keeps the pasted content.
                var cellsToClear = new List<StatsTableCellViewModel>();
                if (cellsData.ToCut)
                {
                    foreach (var cell in cellsData.Cells)
                    {
                        // Copied cells store coordinates relative to the top-left cell of the
                        // copied block, so the initial column and row are added back to locate the
                        // source cells in the parent table. Example: a cell at relative (1, 0)
                        // copied from a block starting at (2, 3) is cleared at (3, 3).
                        var cellFound = cellsData.ParentTable.GetCell(cell.Column + cellsData.InitialColumnInParentTable,
                            cell.Row + cellsData.InitialRowInParentTable);

                        // A source cell can be gone, for example after rows or columns were
                        // deleted in the source table since the cut. Such cells are skipped rather
                        // than cleared.
                        if (cellFound != null)
                        {
                            cellsToClear.Add(cellFound);
                        }
                    }

                    // Clearing, unmerging and unfocusing the source run inside the same undo
                    // transaction as the paste. A single undo therefore restores both the target
                    // and the cut cells.
                    cellsData.ParentTable.ClearCells(cellsToClear);
                    cellsData.ParentTable.UnmergeCells(cellsToClear);

                    // сбрасываем отступы и у стат выражений, которые после вырезания в новом месте, более не имеют значения (обнуляются в ViewModel)
                    cellsToClear.Select(cell => cell.Content).OfType<IHasTemplatableFontOptionsViewModel>().ForEach(viewModel => viewModel.ResetPaddings());
                }

                PasteCells(cellsData.Cells);

                if (cellsData.ToCut)
                {
                    // The cleared source cells lose focus so that later commands work on the
                    // pasted cells, not the emptied ones.
                    cellsToClear.ForEach(cell => cell.IsFocused = false);

                    // The flag is reset so that a second paste of the same buffer acts as a copy.
                    // Otherwise it would try to clear the source cells again.
                    cellsData.ToCut = false;
                }
            }
        }

        /// <summary>
        /// Вставляет фильтр в ячейку
        /// </summary>
        /// <param name="cell">Ячейка, в которую надо вставить фильтр</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertFilterExecute(StatsTableCellViewModel cell)
        {
            Filter selectedFilter = SearchMultiEntityDialogService.ShowFilterSearchDialog();

            // Closing the search dialog without a choice returns null, and the cell keeps its
            // current content. The badge and stat-expression inserts below follow the same rule.
            if (selectedFilter == null)
            {
                return;
            }

            cell.SetContent(new FilterCellContentViewModel(new StatCellContent<Filter>(selectedFilter), UndoRedoManager, cell));
        }

        /// <summary>
        /// Вставляет бейдж в ячейку
        /// </summary>
        /// <param name="cell">Ячейка, в которую надо вставить бейдж</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertBadgeExecute(StatsTableCellViewModel cell)
        {
            Badge selectedBadge = SearchMultiEntityDialogService.ShowSearchDialog<Badge>();

            if (selectedBadge == null)
            {
                return;
            }

            cell.SetContent(new BadgeCellContentViewModel(new BadgeCellContent(selectedBadge), true, cell));
        }

        /// <summary>
        /// Вставляет стат-выражение в ячейку
        /// </summary>
        /// <param name="cell">Ячейка, в которую надо вставить стат-выражение</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertExpressionStatExecute(StatsTableCellViewModel cell)
        {
            ExpressionStat selectedExprStat = SearchMultiEntityDialogService.ShowSearchDialog<ExpressionStat>();

            if (selectedExprStat == null)
            {
                return;
            }

            cell.SetContent(new ExpressionStatCellContentViewModel(new StatCellContent<ExpressionStat>(selectedExprStat), UndoRedoManager, cell));
        }

        /// <summary>
        /// Выполняет вставку HandsCounter-а в не заполненную ячейку.
        /// </summary>
        /// <param name="cell">Вьюмодель ячейки.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddHandsCounterExecute(StatsTableCellViewModel cell)
        {
            Filter filter = SearchMultiEntityDialogService.ShowFilterSearchDialog();

            if (filter == null)
            {
                return;
            }

            // The hands counter stores only the selected filter's id, not a copy of the filter.
            // Closing the dialog without a selection leaves the cell unchanged.
            cell.SetContent(new HandsCounterCellContentViewModel(new HandsCounterCellContent { FilterId = filter.Id }, UndoRedoManager, cell));
        }

        /// <summary>
        /// Открывает окно создания нового фильтра
        /// </summary>
        /// <param name="cell">Ячейка, в которую надо вставить фильтр</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateFilterExecute(StatsTableCellViewModel cell)
        {
            Filter newFilter = Workflow.Get<Factory<Filter>>().CreateObject();

            // создаем и устанавливаем новый контент ячейки
            cell.SetContent(new FilterCellContentViewModel(new StatCellContent<Filter>() { EntityId = newFilter.Id }, UndoRedoManager, cell));

            // The editor opens after the cell content is set. Cancelling the editor therefore does
            // not undo the cell change here.
            EditEntity(newFilter);
        }

        /// <summary>
        /// Открывает окно создания нового бейджа
        /// </summary>
        /// <param name="cell">Ячейка, в которую надо будет вставить бейдж</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateBadgeExecute(StatsTableCellViewModel cell)
        {
            Badge newBadge = Workflow.Get<Factory<Badge>>().CreateObject();

            // создаем и устанавливаем новый контент ячейки
            cell.SetContent(EditorFactory.GetViewModel(new BadgeCellContent(newBadge), UndoRedoManager, cell));

            EditEntity(newBadge);
        }

        /// <summary>
        /// Открывает окно создания нового стат-выражения
        /// </summary>
        /// <param name="cell">Ячейка, в которую надо будет вставить стат-выражение</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateExpressionStatExecute(StatsTableCellViewModel cell)
        {
            ExpressionStat newExprStat = Workflow.Get<Factory<ExpressionStat>>().CreateObject();

            // создаем и устанавливаем новый контент ячейки
            cell.SetContent(EditorFactory.GetViewModel(new StatCellContent<ExpressionStat>(newExprStat), UndoRedoManager, cell));

            EditEntity(newExprStat);
        }

        /// <summary>
        /// Редактирует entity
        /// </summary>
        /// <typeparam name="T">Тип модели</typeparam>
        /// <param name="entity">Модель</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditEntity<T>(T entity)
            where T : MultiEntity
        {
            Workflow.Get<IMultiEntityEditorService<T>>().ShowEditor(entity);
        }

        /// <summary>
        /// Добавляет в сфокусированную ячейку таблицы картинку - постфлоп diagram (также называемый activity diagram)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPostflopDiagramExecute()
        {
            PostflopDiagramDragInfo diagramInfo;

            // копируем запомненные параметры diagram-ы
            diagramInfo = ConfigPopupHudEditor.I.LastPostflopDiagramInfo.CloneByProto();

            // The diagram is placed at the focused cell exactly as if it had been dropped there,
            // so it goes through the same Receive path as drag and drop.
            diagramInfo.DropColumn = FocusedCell.Column;
            diagramInfo.DropRow = FocusedCell.Row;
            Receive(diagramInfo);
        }

        /// <summary>
        /// Вставка стиля.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PasteStyleExecute()
        {
            // The whole paste is a single undo step, whatever the number of selected cells. An
            // empty buffer still opens the transaction but changes nothing.
            using (new UndoTransaction(UndoRedoManager, "PasteStyle"))
            {
                var style = Buffer.GetData<CellStyle>();
                if (style != null)
                {
                    // Cells whose view model has already been deleted, for example ones swallowed
                    // by a merge, are skipped. The style is cloned for each cell so that no two
                    // cells share one style instance, and later edits to one cell do not leak into
                    // the others.
                    foreach (var cell in SelectedCells.Where(item => !item.ViewModelHasBeenDeleted))
                    {
                        cell.ApplyStyle(style.CloneByProto());
                    }
                }
            }
        }

        /// <summary>
        /// Копирует стиль фокусированной ячейки.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyStyleExecute()
        {
            // The style is cloned when it is copied, so later edits to the focused cell do not
            // change what is in the buffer.
            Buffer.SetData(new ObjectCopierProto().Clone(FocusedCell.GetStyle()));
        }

        /// <summary>
        /// Удаляет колонку
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteColumnExecute()
        {
            var column = FocusedCell.Column;
            var row = FocusedCell.Row;

            // The focused cell's column and row are read first because deleting the column can
            // leave FocusedCell pointing at a removed cell. Focus then moves to the cell now
            // sitting at the same position, or to the one on its left when the last column was
            // deleted. If neither exists, nothing gets focus.
            DeleteColumn(FocusedCell.Column);
            // Example: deleting column 3 of 5 with focus at row 2 focuses the new (3, 2), which
            // was (4, 2). Deleting column 4 of 5 finds no (4, 2) and falls back to (3, 2).
            var nextFocusedCell = GetCell(column, row) ?? GetCell(column - 1, row);
            if (nextFocusedCell != null)
            {
                nextFocusedCell.IsFocused = true;
            }
        }
    }
}
