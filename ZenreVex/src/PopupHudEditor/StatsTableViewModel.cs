/*
 * Holds the editable state of a grid of stats cells: the cell view models, the row and column
 * counts, the selection, the focused cell and the flag for showing the grid as a table in the HUD.
 * SetModel fills this state from a StatsTable, and GetModel writes it back into a StatsTable. Each
 * property setter raises a change notification under the property's name so bound views refresh.
 * The FocusedCell setter also turns focus changes into the GotFocusedCell and LostFocusedCell
 * events.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// ViewModel of Stats table
    /// </summary>
    public partial class StatsTableViewModel : ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>,
        IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
    {
        /// <summary>
        /// Event fires when will be deleted selected cell.
        /// Can be used to prepare this cell (for example to save changes) before deletion
        /// </summary>
        public event Action<StatsTableCellViewModel> PreviewCellDeleted;

        /// <summary>
        /// Event fires when one of the cells got focus
        /// </summary>
        public event Action<StatsTableCellViewModel> GotFocusedCell;

        /// <summary>
        /// Event fires when one of the cells lost focus
        /// </summary>
        public event Action<StatsTableCellViewModel> LostFocusedCell;

        /// <summary>
        /// Event fires when new cell is added to the table
        /// </summary>
        public event Action<StatsTableCellViewModel> CellAdded;

        /// <summary>
        /// Event fires right before cell was removed from the table
        /// </summary>
        public event Action<StatsTableCellViewModel> CellRemoved;

        private List<StatsTableCellViewModel> highlightedCells = new List<StatsTableCellViewModel>();

        public List<StatsTableCellViewModel> HighlightedCells;

        /// <summary>
        /// Readonly, so the manager can be set only during construction and stays the same for the
        /// life of the view model.
        /// </summary>
        public readonly UndoRedoManager UndoRedoManager;

        /// <summary>
        /// Collection of the Cells
        /// </summary>
        public ObservableCollection<StatsTableCellViewModel> Cells
        {
            get => cells;
            // Replacing the collection notifies under "Cells"; adding or removing cells inside the
            // same collection is reported by ObservableCollection's own events instead.
            set
            {
                cells = value;
                RaisePropertyChanged("Cells");
            }
        }

        /// <summary>
        /// Gets or sets rows count
        /// </summary>
        public int RowsCount
        {
            get => rowsCount;
            set
            {
                // The setter does not check the new value against the cells, so keeping it in step
                // with the cell layout is up to the caller.
                rowsCount = value;
                RaisePropertyChanged("RowsCount");
            }
        }

        /// <summary>
        /// Gets or sets columns count
        /// </summary>
        public int ColumnsCount
        {
            get => columnsCount;
            set
            {
                columnsCount = value;
                RaisePropertyChanged("ColumnsCount");
            }
        }

        public ObservableCollection<StatsTableCellViewModel> SelectedCells
        {
            get => selectedCells;
            set
            {
                selectedCells = value;
                RaisePropertyChanged("SelectedCells");
            }
        }

        public StatsTableCellViewModel FocusedCell
        {
            get => focusedCell;
            set
            {
                // The comparison is taken before the field is overwritten, and the old cell is
                // kept so it can still be reported after the switch.
                bool isChanged = focusedCell != value;
                StatsTableCellViewModel prevFocusedCell = focusedCell;
                focusedCell = value;

                // Setting the same cell again fires neither focus event, but RaisePropertyChanged
                // below still runs.
                if (isChanged)
                {
                    // Moving focus straight from cell A to cell B fires only GotFocusedCell(B);
                    // LostFocusedCell fires only when focus is cleared to null, and it carries the
                    // previously focused cell.
                    if (value != null)
                    {
                        GotFocusedCell?.Invoke(value);
                    }
                    else
                    {
                        LostFocusedCell?.Invoke(prevFocusedCell);
                    }
                }
                RaisePropertyChanged("FocusedCell");
            }
        }

        public AlignmentDialogViewModel AlignmentDialog
        {
            get => alignmentDialog;
            set
            {
                alignmentDialog = value;
                RaisePropertyChanged("AlignmentDialog");
            }
        }

        public bool IsSelectionEmpty
        {
            get => isSelectionEmpty;
            set
            {
                // The setter stores whatever it is given and does not look at SelectedCells, so
                // callers must keep the two in agreement.
                isSelectionEmpty = value;
                RaisePropertyChanged("IsSelectionEmpty");
            }
        }

        public bool DisplayAsTableInHud
        {
            get => displayAsTableInHud;
            set
            {
                displayAsTableInHud = value;
                RaisePropertyChanged("DisplayAsTableInHud");
            }
        }

        /// <summary>
        /// Unlike the other properties, the measured width and height carry UndoRedoTestIgnore.
        /// </summary>
        [UndoRedoTestIgnore]
        public double ActualWidth
        {
            get => actualWidth;
            set
            {
                actualWidth = value;
                RaisePropertyChanged("ActualWidth");
            }
        }

        [UndoRedoTestIgnore]
        public double ActualHeight
        {
            get => actualHeight;
            set
            {
                actualHeight = value;
                RaisePropertyChanged("ActualHeight");
            }
        }

        /// <summary>
        /// These are plain auto-properties, so assigning a new command raises no PropertyChanged; a
        /// bound view keeps the command it read when it bound.
        /// </summary>
        public ICommand DeleteRowCommand { get; set; }
        public ICommand DeleteColumnCommand { get; set; }
        public ICommand DeleteRowsCommand { get; set; }
        public ICommand DeleteColumnsCommand { get; set; }
        public ICommand AddColumnLeftCommand { get; set; }
        public ICommand AddColumnRightCommand { get; set; }
        public ICommand AddRowAboveCommand { get; set; }
        public ICommand AddRowBelowCommand { get; set; }
        public ICommand CopyCommand { get; set; }
        public ICommand CutCommand { get; set; }
        public ICommand PasteCommand { get; set; }
        public ICommand MergeCellsCommand { get; set; }
        public ICommand UnmergeCellsCommand { get; set; }
        /// <summary>
        /// Unlike the plain ICommand properties above, this command is typed to take an Alignment
        /// parameter.
        /// </summary>
        public RelayCommand<Alignment> SetAlignmentCommand { get; set; }
        public ICommand CopyStyleCommand { get; set; }
        public ICommand PasteStyleCommand { get; set; }
        public ICommand ClearCommand { get; set; }
        /// <summary>
        /// These commands are typed to take the target cell view model as their parameter.
        /// </summary>
        public RelayCommand<StatsTableCellViewModel> CreateFilterCommand { get; set; }
        public RelayCommand<StatsTableCellViewModel> CreateBadgeCommand { get; set; }
        public RelayCommand<StatsTableCellViewModel> CreateExpressionStatCommand { get; set; }



        private ObservableCollection<StatsTableCellViewModel> cells;
        private int rowsCount;
        private int columnsCount;
        private ObservableCollection<StatsTableCellViewModel> selectedCells;
        private StatsTableCellViewModel focusedCell;
        private AlignmentDialogViewModel alignmentDialog;
        /// <summary>
        /// Starts as true so the view treats the table as having no selection until something sets
        /// the flag.
        /// </summary>
        private bool isSelectionEmpty = true;

        private bool displayAsTableInHud;
        private double actualWidth;
        private double actualHeight;
        private RelayCommand<StatsTableCellViewModel> createStatsFilterCommand;
        private RelayCommand<StatsTableCellViewModel> createBadgeFilterCommand;
        private RelayCommand<StatsTableCellViewModel> createBadgeCommand;
        private RelayCommand<StatsTableCellViewModel> createColumnFilterCommand;

        // Backing fields of the commands of StatsTableViewModel.ContentCommands.cs, in its order.
        private RelayCommand<StatsTableCellViewModel> insertFilterCommand;
        private RelayCommand<StatsTableCellViewModel> insertBadgeCommand;
        private RelayCommand<StatsTableCellViewModel> insertExpressionStatCommand;
        private RelayCommand<StatsTableCellViewModel> cloneCommand;
        private RelayCommand<StatsTableCellViewModel> cloneAndReplaceCommand;
        private RelayCommand<StatsTableCellViewModel> editCommand;
        private ICommand addPostflopDiagramCommand;
        private RelayCommand<StatsTableCellViewModel> addNotesIconCommand;
        private RelayCommand<StatsTableCellViewModel> addNicknameCommand;
        private RelayCommand<StatsTableCellViewModel> addCashWinRateCommand;
        private RelayCommand<StatsTableCellViewModel> addHandsCounterCommand;

        /// <summary>
        /// Cells must already hold a collection, because the new cell view models are added to it.
        /// </summary>
        public override void SetModel(StatsTable model)
        {
            // Appends to whatever Cells already holds, wrapping each model cell with this table as
            // its parent, in model order. Calling SetModel twice would leave two sets of cells in
            // the collection.
            model.Cells.ForEach(cell => Cells.Add(new StatsTableCellViewModel(cell, this)));
            RowsCount = model.RowCount;
            ColumnsCount = model.ColumnCount;
            // Plain values are copied after the cells are added, so a CollectionChanged handler on
            // Cells still sees the old counts.
            DisplayAsTableInHud = model.DisplayAsTableInHud;
        }

        /// <summary>
        /// Fills in the StatsTable that is passed in and returns that same instance, not a new one.
        /// </summary>
        public override StatsTable GetModel(StatsTable model)
        {
            // Builds a new list with one model per cell view model, in collection order. It
            // replaces model.Cells outright rather than merging into the old list.
            model.Cells = Cells.Select(cellVm => cellVm.GetModel()).ToList();
            model.RowCount = RowsCount;
            model.ColumnCount = ColumnsCount;
            model.DisplayAsTableInHud = DisplayAsTableInHud;
            return model;
        }
    }
}
