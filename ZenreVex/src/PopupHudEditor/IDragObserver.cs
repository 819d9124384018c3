namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Follows the drag of an editor item: started, moved, completed.
    /// </summary>
    public interface IDragObserver
    {
        void OnDragStarted();

        void OnDragDelta();

        void OnDragCompleted();
    }
}
