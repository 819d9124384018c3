using System.Collections.Generic;

namespace ZenreVex.Config
{
    /// <summary>
    /// The file and folder choosers; the application registers its implementation.
    /// </summary>
    public interface IFileDialogs
    {
        /// <summary>
        /// Null when the user cancels.
        /// </summary>
        string ChooseDirectory();

        /// <summary>
        /// The chosen files' paths, or null when the user cancels.
        /// </summary>
        IEnumerable<string> ChooseFiles();
    }
}
