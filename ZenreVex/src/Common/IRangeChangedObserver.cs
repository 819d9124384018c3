namespace ZenreVex.Common
{
    /// <summary>
    /// Told when the user edits a range.
    /// </summary>
    public interface IRangeChangedObserver
    {
        void OnRangeChanged(Range range);
    }
}
