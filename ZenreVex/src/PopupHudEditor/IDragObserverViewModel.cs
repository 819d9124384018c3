using System.Windows;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item moved or resized by dragging its thumbs.
    /// </summary>
    public interface IDragObserverViewModel
    {
        void OnDragStarted(double actualWidth, double actualHeight);

        void OnDragDelta(double shiftX, double shiftY, HorizontalAlignment thumbHorizontalAlignment, VerticalAlignment thumbVerticalAlightment);

        void OnDragCompleted();
    }
}
