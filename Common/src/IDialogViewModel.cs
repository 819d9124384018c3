using System;

namespace Common
{
    /// <summary>
    /// The view model of a dialog: it says when the dialog ends with success or is cancelled, and
    /// holds the result.
    /// </summary>
    public interface IDialogViewModel<T>
    {
        event Action DialogSuccess;

        event Action DialogCanceled;

        T DialogResult { get; }
    }
}
