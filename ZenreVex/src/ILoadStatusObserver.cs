namespace ZenreVex
{
    /// <summary>
    /// Shows the user what the start-up is doing, and when the licence server is out of reach.
    /// </summary>
    public interface ILoadStatusObserver
    {
        void OnStatusChanged(string status);

        void OnConnectionLost();

        void OnReconnected();
    }
}
