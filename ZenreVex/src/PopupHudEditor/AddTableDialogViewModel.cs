/*
 * Adds tables through the injected IAddTable, either by picking a size in a selection grid or by
 * reusing a recently chosen size. Sizes picked in the grid go into a most-recent-first list,
 * seeded from ConfigPopupHudEditor and saved back to it whenever the list changes. The first- and
 * second-previous commands reuse the list's top two entries.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class AddTableDialogViewModel : ObservableObject
    {
        private readonly IAddTable _addTable;
        private int _lastTablesMaxCount;
        private ICommand _addFirstPreviousTableCommand;
        private ICommand _addSecondPreviousTableCommand;
        private TableSizeSelectionGridViewModel _tableSizeDialog;
        private ObservableCollection<TableSize> _lastTableSizes;
        private RelayCommand<TableSize> _addLastTableSizeCommand;

        public AddTableDialogViewModel(IAddTable addTable)
        {
            _addTable = addTable;
            // Cap on remembered sizes; the oldest entry is dropped once the list grows past this.
            _lastTablesMaxCount = 3;
            LastTableSizes = new ObservableCollection<TableSize>(ConfigPopupHudEditor.I.LastAddedTableSizes);
            TableSizeDialog = new TableSizeSelectionGridViewModel();
            // Grid picks reach TableSizeDialog_TableSizeHasBeenChosen, which updates the recent
            // list before adding the table.
            TableSizeDialog.TableSizeHasBeenChosen += TableSizeDialog_TableSizeHasBeenChosen;
            AddLastTableSizeCommand = new RelayCommand<TableSize>(AddLastTableSize_AddLastTableSizeCommand);
            // The can-execute check keeps the command disabled unless index 0 exists; the next
            // command needs at least two entries for index 1.
            AddFirstPreviousTableCommand = new RelayCommand(() => AddLastTableSize_AddLastTableSizeCommand(LastTableSizes[0]), () => LastTableSizes.Count > 0);
            AddSecondPreviousTableCommand = new RelayCommand(() => AddLastTableSize_AddLastTableSizeCommand(LastTableSizes[1]), () => LastTableSizes.Count > 1);
        }

        public ICommand AddFirstPreviousTableCommand
        {
            get => _addFirstPreviousTableCommand;
            set => _addFirstPreviousTableCommand = value;
        }

        public ICommand AddSecondPreviousTableCommand
        {
            get => _addSecondPreviousTableCommand;
            set => _addSecondPreviousTableCommand = value;
        }

        public TableSizeSelectionGridViewModel TableSizeDialog
        {
            get => _tableSizeDialog;
            set
            {
                _tableSizeDialog = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<TableSize> LastTableSizes
        {
            get => _lastTableSizes;
            set
            {
                _lastTableSizes = value;
                RaisePropertyChanged();
            }
        }

        public RelayCommand<TableSize> AddLastTableSizeCommand
        {
            get => _addLastTableSizeCommand;
            set => _addLastTableSizeCommand = value;
        }

        public void AddTable(int columns, int rows)
        {
            _addTable.AddTable(columns, rows);
        }

        private void TableSizeDialog_TableSizeHasBeenChosen(object sender, TableSizeEventArgs e)
        {
            // A size already in the list leaves its order untouched and skips the config save, but
            // the table is still added below. Example: list [A,B,C], choosing D gives [D,A,B,C],
            // then C is removed to leave [D,A,B].
            if (!LastTableSizes.Contains(e.TableSize))
            {
                LastTableSizes.Insert(0, e.TableSize);
                if (LastTableSizes.Count > _lastTablesMaxCount)
                    LastTableSizes.Remove(LastTableSizes.Last());

                // ToList stores a separate list in the config rather than the observable
                // collection itself.
                ConfigPopupHudEditor.I.LastAddedTableSizes = LastTableSizes.ToList();
                ConfigPopupHudEditor.I.Save();
            }

            AddTable(e.TableSize.Columns, e.TableSize.Rows);
        }

        /// <summary>
        /// Shared by AddLastTableSizeCommand and both previous-table commands; reusing a size does
        /// not reorder the recent list.
        /// </summary>
        private void AddLastTableSize_AddLastTableSizeCommand(TableSize obj)
        {
            AddTable(obj.Columns, obj.Rows);
        }
    }
}
