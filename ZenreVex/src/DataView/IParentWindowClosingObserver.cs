namespace ZenreVex.DataView
{
    /// <summary>
    /// A view model that acts when the window holding it closes.
    /// </summary>
    public interface IParentWindowClosingObserver
    {
        void OnParentWindowClosing();
    }
}
