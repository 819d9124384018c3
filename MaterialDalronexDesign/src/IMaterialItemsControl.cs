using System.Windows;

namespace MaterialDalronexDesign
{
    /// <summary>
    /// An items control with a selection marker that follows an item moved to a new slot.
    /// </summary>
    public interface IMaterialItemsControl
    {
        void AnimateSelectionMarker(Rect bounds = default(Rect));
    }
}
