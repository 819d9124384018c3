using System;
using System.Windows.Input;
using Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The editor of a HUD or popup profile: the profile's popup being edited, the item selected in
    /// its working area, saving, and undo and redo on the selected tab.
    /// </summary>
    public class EditorViewModel : ViewModelBase
    {
        private readonly Action<Popup> save;
        private object selectedItem;

        /// <param name="popup">The popup edited; a copy, so that closing without saving changes
        /// nothing.</param>
        /// <param name="save">Stores the popup in the profile.</param>
        public EditorViewModel(Popup popup, Action<Popup> save)
        {
            this.save = save;
            Popup = new PopupViewModel(popup, this) { IsRootPopup = true };
            SaveCommand = new RelayCommand(Save);
            UndoCommand = new RelayCommand(() => Popup.SelectedStatPage.UndoRedoManager.Undo(),
                () => Popup.SelectedStatPage != null && Popup.SelectedStatPage.UndoRedoManager.HasUndoOperations);
            RedoCommand = new RelayCommand(() => Popup.SelectedStatPage.UndoRedoManager.Redo(),
                () => Popup.SelectedStatPage != null && Popup.SelectedStatPage.UndoRedoManager.HasRedoOperations);
        }

        public PopupViewModel Popup { get; }

        /// <summary>
        /// The cell or item last selected in the working area, whose settings the editor shows.
        /// </summary>
        public object SelectedItem
        {
            get => selectedItem;
            private set
            {
                selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        public ICommand SaveCommand { get; }

        public ICommand UndoCommand { get; }

        public ICommand RedoCommand { get; }

        public void OnItemInWorkingAreaSelected(object item)
        {
            SelectedItem = item;
        }

        public void Save()
        {
            save(Popup.GetModel());
        }

        public override object GetModelBase()
        {
            return Popup.GetModel();
        }
    }
}
