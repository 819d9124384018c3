using System.Windows;

namespace ZenreVex.Common
{
    /// <summary>
    /// Message boxes over the active window.
    /// </summary>
    public class MessageDialogService : IMessageDialogService
    {
        public void ShowOkDialog(string message)
        {
            MessageBox.Show(message);
        }

        public MessageBoxResult ShowYesNoCancelDialog(string message, bool isWarning = false)
        {
            // Empty caption; Cancel and closing the box both give MessageBoxResult.Cancel.
            return MessageBox.Show(message, string.Empty, MessageBoxButton.YesNoCancel, isWarning ? MessageBoxImage.Warning : MessageBoxImage.Question);
        }
    }
}
