namespace ZenreVex.DataView
{
    /// <summary>
    /// Turns a report row's title into the text shown for it.
    /// </summary>
    public interface IReportRowTitleConverter
    {
        string Convert(object rowTitle);
        bool CanConvert(object rowTitle);
    }
}
