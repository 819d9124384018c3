namespace ZenreVex.Import
{
    /// <summary>
    /// Told by a Worker when it is about to start, has started, is asked to stop, and has stopped
    /// or completed.
    /// </summary>
    public interface IWorkerObserver
    {
        void OnPreviewStarted();
        void OnStarted();
        void OnPreviewStopped();
        void OnStopped();
        void OnCompleted();
    }
}
