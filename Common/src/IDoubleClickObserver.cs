namespace Common
{
    public interface IDoubleClickObserver
    {
        /// <summary>
        /// Takes no arguments, so no position or source reaches the observer.
        /// </summary>
        void OnDoubleClick();
    }
}
