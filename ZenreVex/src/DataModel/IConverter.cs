namespace ZenreVex.DataModel
{
    /// <summary>
    /// One-way conversion from TFrom to TTo.
    /// </summary>
    public interface IConverter<TFrom, TTo>
    {
        TTo Convert(TFrom from);
    }
}
