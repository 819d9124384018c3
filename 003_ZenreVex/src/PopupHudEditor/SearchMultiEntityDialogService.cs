using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Lets the user pick an entity to put into a cell, through the registered entity dialogs.
    /// </summary>
    public static class SearchMultiEntityDialogService
    {
        /// <summary>
        /// The filter picked, or null when the dialog was closed without a choice.
        /// </summary>
        public static Filter ShowFilterSearchDialog()
        {
            return ShowSearchDialog<Filter>();
        }

        public static T ShowSearchDialog<T>() where T : MultiEntity
        {
            return Workflow.GetOrThrow<IMultiEntityDialogService>().ShowSearchDialog<T>();
        }
    }
}
