namespace ZenreVex.Hud
{
    /// <summary>
    /// Reads the title of a room's table window.
    /// </summary>
    public interface ITableTitleDataHelper
    {
        TableTitleData GetData(string tableTitle);
    }
}
