using System.Collections.Generic;
using Microsoft.Win32;

namespace ZenreVex.Config
{
    /// <summary>
    /// The system's folder and file choosers.
    /// </summary>
    public class FileDialogs : IFileDialogs
    {
        public string ChooseDirectory()
        {
            var dialog = new OpenFolderDialog();
            return dialog.ShowDialog() == true ? dialog.FolderName : null;
        }

        public IEnumerable<string> ChooseFiles()
        {
            var dialog = new OpenFileDialog { Multiselect = true };
            return dialog.ShowDialog() == true ? dialog.FileNames : null;
        }
    }
}
