namespace Common
{
    public interface ILoadedObserver
    {
        /// <summary>
        /// Callback with no arguments, so it carries no sender or event details.
        /// </summary>
        void OnLoaded();
    }
}
