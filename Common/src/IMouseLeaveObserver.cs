namespace Common
{
    public interface IMouseLeaveObserver
    {
        /// <summary>
        /// Callback with no arguments, so it carries no position or source.
        /// </summary>
        void OnMouseLeave();
    }
}
