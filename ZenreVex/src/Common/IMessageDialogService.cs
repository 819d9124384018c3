using System.Windows;

namespace ZenreVex.Common
{
    /// <summary>
    /// Message boxes; the application registers its implementation.
    /// </summary>
    public interface IMessageDialogService
    {
        void ShowOkDialog(string message);

        /// <summary>
        /// Asks Yes, No or Cancel; a warning shows as such.
        /// </summary>
        MessageBoxResult ShowYesNoCancelDialog(string message, bool isWarning = false);
    }
}
