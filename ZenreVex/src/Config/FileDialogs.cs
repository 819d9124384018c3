/*
 * Opens the system's folder and file choosers inside Dispatcher.Invoke on the application's UI
 * dispatcher, so a caller on any thread waits until the dialog closes, and gets null when the user
 * cancels.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Win32;

namespace ZenreVex.Config
{
    /// <summary>
    /// The system's folder and file choosers, opened on the UI thread whichever thread asks.
    /// </summary>
    public class FileDialogs : IFileDialogs
    {
        public string ChooseDirectory()
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                var dialog = new OpenFolderDialog();
                // ShowDialog returns a nullable bool, so comparing with true treats both false and
                // null as a cancel.
                return dialog.ShowDialog() == true ? dialog.FolderName : null;
            });
        }

        public IEnumerable<string> ChooseFiles()
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                var dialog = new OpenFileDialog { Multiselect = true };
                return dialog.ShowDialog() == true ? dialog.FileNames : null;
            });
        }
    }
}
