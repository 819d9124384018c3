using System.Windows;

namespace ZenreVex.Common
{
    /// <summary>
    /// Reads what was dropped.
    /// </summary>
    public static class DragEventArgsExtensions
    {
        /// <summary>
        /// The object of type T in the dropped DragInfo, or null when the drop holds none.
        /// </summary>
        public static T GetDragData<T>(this DragEventArgs e) where T : class
        {
            return (e.Data.GetData(typeof(DragInfo)) as DragInfo)?.GetData<T>();
        }
    }
}
