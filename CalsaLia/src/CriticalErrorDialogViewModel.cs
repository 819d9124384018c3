using System;

namespace CalsaLia
{
    /// <summary>
    /// The error that ends the program, as the critical error dialog shows it.
    /// </summary>
    public class CriticalErrorDialogViewModel
    {
        public CriticalErrorDialogViewModel(Exception exception)
        {
            Details = exception.ToString();
        }

        public string Message => ZenreVex.Properties.MainWindow.CriticalError;

        public string Details { get; }
    }
}
