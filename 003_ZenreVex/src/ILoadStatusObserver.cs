namespace ZenreVex
{
    /// <summary>
    /// Shows the user what the start-up is doing.
    /// </summary>
    public interface ILoadStatusObserver
    {
        void OnStatusChanged(string status);
    }
}
