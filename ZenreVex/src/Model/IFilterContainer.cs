namespace ZenreVex.Model
{
    /// <summary>
    /// Content that shows the stat of one filter.
    /// </summary>
    public interface IFilterContainer
    {
        int FilterId { get; set; }
    }
}
