using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// One tab of a popup: the stat page and its items (tables, diagrams, nested popups, ...), with
    /// its own undo history.
    /// </summary>
    public class StatPageViewModel : ViewModelBase<StatPage>, IParent, IMultipleFiltersContainer, IMassCloneable, ISelectable<StatPageViewModel>, ISelectable, IAddTable
    {
        public readonly UndoRedoManager UndoRedoManager;

        private ObservableCollection<StatPageItemViewModel> statPageItems;
        private string title;
        private bool isSelected;
        private bool wantsReceiveItem;

        public StatPageViewModel(StatPage model, UndoRedoManager undoRedoManager, object parent)
            : base(model, false, parent)
        {
            UndoRedoManager = undoRedoManager;
            SetModel(model);
            AddTableDialog = new AddTableDialogViewModel(this);
        }

        /// <summary>
        /// Adds tables to the page in the sizes chosen in it.
        /// </summary>
        public AddTableDialogViewModel AddTableDialog { get; }

        public event Action<StatPageViewModel> Selected;

        public event Action<StatPageViewModel> Unselected;

        public ObservableCollection<StatPageItemViewModel> StatPageItems
        {
            get => statPageItems;
            set
            {
                statPageItems = value;
                RaisePropertyChanged(nameof(StatPageItems));
            }
        }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The tab shown in its popup; selecting it tells the popup.
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                    return;
                isSelected = value;
                if (value)
                    Selected?.Invoke(this);
                else
                    Unselected?.Invoke(this);
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Set while an item is dragged over the page and would be dropped into it, so the page is
        /// highlighted.
        /// </summary>
        public bool WantsReceiveItem
        {
            get => wantsReceiveItem;
            set
            {
                wantsReceiveItem = value;
                RaisePropertyChanged(nameof(WantsReceiveItem));
            }
        }

        public override void SetModel(StatPage model)
        {
            Title = model.Title;
            StatPageItems = new ObservableCollection<StatPageItemViewModel>();
            foreach (StatPageItem item in model.Items)
                AddItem(item.GetViewModel(UndoRedoManager, this), false);
        }

        public override StatPage GetModel(StatPage model)
        {
            model.Title = Title;
            model.Items = StatPageItems.Select(x => x.GetModel()).ToList();
            return model;
        }

        /// <summary>
        /// Adds a table of empty text cells at the page's top left, sized to its estimated size,
        /// and selects it; one undo step.
        /// </summary>
        public void AddTable(int columns, int rows)
        {
            var table = new StatsTable { ColumnCount = columns, RowCount = rows };
            for (int column = 0; column < columns; column++)
            {
                for (int row = 0; row < rows; row++)
                    table.Cells.Add(new StatsTableCell(column, row, new TextCellContent()));
            }
            var item = new StatPageItem { Content = table };
            item.Bounds = new Rect(new Point(2, 2), StatsTableViewModel.GetEstimatedTableSize(columns, rows));
            AddItem(item.GetViewModel(UndoRedoManager, this), true).IsSelected = true;
        }

        public StatPageItemViewModel AddItem(StatPageItemViewModel item, bool pushUndo)
        {
            if (pushUndo)
                UndoRedoManager.Push<StatPageViewModel>(x => x.RemoveItem(item), this, nameof(AddItem));
            StatPageItems.Add(item);
            item.Parent = this;
            return item;
        }

        /// <summary>
        /// Undoing puts the item back where it was.
        /// </summary>
        public void RemoveItem(StatPageItemViewModel item)
        {
            int index = StatPageItems.IndexOf(item);
            if (index < 0)
                return;
            UndoRedoManager.Push<StatPageViewModel>(x => x.InsertItem(index, item), this, nameof(RemoveItem));
            item.IsSelected = false;
            StatPageItems.RemoveAt(index);
        }

        private void InsertItem(int index, StatPageItemViewModel item)
        {
            UndoRedoManager.Push<StatPageViewModel>(x => x.RemoveItem(item), this, nameof(InsertItem));
            StatPageItems.Insert(index, item);
            item.Parent = this;
        }

        /// <summary>
        /// The page's items and, through the popups among them, the items of their pages, at any
        /// depth.
        /// </summary>
        public IEnumerable<StatPageItemViewModel> GetAllItems()
        {
            foreach (StatPageItemViewModel item in StatPageItems)
            {
                yield return item;
                if (item.Content is PopupViewModel popup)
                {
                    foreach (StatPageItemViewModel inner in popup.StatPages.SelectMany(x => x.GetAllItems()))
                        yield return inner;
                }
            }
        }

        public IEnumerable<int> GetFilterIds()
        {
            return GetAllFilterContainers().Select(x => x.FilterId);
        }

        /// <summary>
        /// The contents holding a filter: items, the cells of tables, and those of nested popups.
        /// </summary>
        public IEnumerable<IFilterContainer> GetAllFilterContainers()
        {
            foreach (StatPageItemViewModel item in StatPageItems)
            {
                if (item.Content is IFilterContainer container)
                    yield return container;
                else if (item.Content is StatsTableViewModel table)
                {
                    foreach (IFilterContainer cellContent in table.Cells.Select(x => x.Content).OfType<IFilterContainer>())
                        yield return cellContent;
                }
                else if (item.Content is PopupViewModel popup)
                {
                    foreach (IFilterContainer inner in popup.GetAllFilterContainers())
                        yield return inner;
                }
            }
        }

        public IEnumerable<object> GetChildren()
        {
            return StatPageItems;
        }

        public ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper)
        {
            var newStatPage = new StatPageViewModel(new StatPage { Title = Title }, new UndoRedoManager(), parent);
            foreach (StatPageItemViewModel item in StatPageItems)
                newStatPage.AddItem((StatPageItemViewModel)item.MassClone(dialogResult, newStatPage, massCloneHelper), false);
            return newStatPage;
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
