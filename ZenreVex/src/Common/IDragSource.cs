namespace ZenreVex.Common
{
    /// <summary>
    /// A data context that can be dragged; GetDragData returns what is dragged, or null for
    /// nothing to drag.
    /// </summary>
    public interface IDragSource
    {
        object GetDragData();
    }
}
