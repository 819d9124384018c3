using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace Common
{
    /// <summary>
    /// An editable list of view models over a list of models. With an UndoRedoManager, adding or
    /// removing an item can be undone.
    /// </summary>
    public class ListViewModel<TModel, TViewModel> : ObservableObject where TViewModel : ViewModelBase<TModel>
    {
        public ListViewModel()
        {
        }

        public ListViewModel(IEnumerable<TModel> models, UndoRedoManager undoRedoManager, Func<TModel, TViewModel> createViewModel)
        {
            UndoRedoManager = undoRedoManager;
            foreach (TModel model in models)
                Items.Add(createViewModel(model));
        }

        public ObservableCollection<TViewModel> Items { get; } = new ObservableCollection<TViewModel>();

        public UndoRedoManager UndoRedoManager { get; set; }

        public ICommand AddNewItemCommand => new RelayCommand(OnAddNewItemExecute);

        public virtual void OnAddNewItemExecute()
        {
        }

        public void AddItem(TViewModel item)
        {
            Items.Add(item);
            UndoRedoManager?.Push<TViewModel>(RemoveItem, item);
        }

        public void RemoveItem(TViewModel item)
        {
            if (Items.Remove(item))
                UndoRedoManager?.Push<TViewModel>(AddItem, item);
        }

        /// <summary>
        /// The models of the items, in the list's order.
        /// </summary>
        public List<TModel> GetModel()
        {
            return Items.Select(x => x.GetModel()).ToList();
        }
    }
}
