using System;
using System.Windows.Input;
using Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An OK/Cancel dialog around a view model: OK ends it with the view model's model as the
    /// result, Cancel ends it with none.
    /// </summary>
    public class OkCancelDialogViewModel<T> : ObservableObject, IDialogViewModel<T>
    {
        public OkCancelDialogViewModel(ViewModelBase<T> content, string title)
        {
            Content = content;
            Title = title;
            OkCommand = new RelayCommand(() =>
            {
                DialogResult = Content.GetModel();
                DialogSuccess?.Invoke();
            });
            CancelCommand = new RelayCommand(() => DialogCanceled?.Invoke());
        }

        public event Action DialogSuccess;

        public event Action DialogCanceled;

        public ViewModelBase<T> Content { get; }

        public string Title { get; }

        public T DialogResult { get; private set; }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }
    }
}
