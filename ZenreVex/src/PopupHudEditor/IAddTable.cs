namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// What a table of the chosen size is added to.
    /// </summary>
    public interface IAddTable
    {
        void AddTable(int columns, int rows);
    }
}
