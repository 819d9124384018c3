namespace ZenreVex.Model
{
    /// <summary>
    /// The background of a stats table cell.
    /// </summary>
    public class CellBackground
    {
        /// <summary>A colour such as "#2C2C2C".</summary>
        public string Background;
    }
}
