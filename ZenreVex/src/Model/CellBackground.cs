using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The background of a stats table cell.
    /// </summary>
    public class CellBackground : IHasIsDefault
    {
        /// <summary>A colour such as "#2C2C2C".</summary>
        public string Background;

        /// <summary>
        /// A new background with no colour of its own.
        /// </summary>
        public static CellBackground Default => new CellBackground();

        public bool IsDefault()
        {
            return Background == null;
        }
    }
}
