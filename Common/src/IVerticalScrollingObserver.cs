namespace Common
{
    /// <summary>
    /// Told when the list it is attached to scrolls down: the height of the whole content, the
    /// offset of its top and the height of the visible part.
    /// </summary>
    public interface IVerticalScrollingObserver
    {
        void OnVerticalScroll(double extentHeight, double verticalOffset, double viewportHeight);
    }
}
