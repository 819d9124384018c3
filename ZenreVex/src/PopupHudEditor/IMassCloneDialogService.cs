using System.Collections.Generic;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Asks how the stats of the given filters are to be mass-cloned.
    /// </summary>
    public interface IMassCloneDialogService
    {
        /// <summary>
        /// The options chosen, or null when the dialog was cancelled.
        /// </summary>
        MassCloneDialogResult ShowDialog(List<int> filtersIds);
    }
}
