namespace ZenreVex.Model
{
    /// <summary>
    /// The background of a stats table cell.
    /// </summary>
    public class CellBackground
    {
    }
}
