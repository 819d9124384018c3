namespace ZenreVex.Common
{
    /// <summary>
    /// Hears when a full garbage collection is near and when it has completed.
    /// </summary>
    public interface IGCNotifierObserver
    {
        void OnFullGCApproach();

        void OnFullGCCompleted();
    }
}
