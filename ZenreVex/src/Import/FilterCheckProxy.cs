using ZenreVex.Model;

namespace ZenreVex.Import
{
    /// <summary>
    /// A filter as the statistics build checks it; shared by everything that refers to the
    /// filter's id.
    /// </summary>
    public class FilterCheckProxy
    {
        /// <summary>
        /// Null while no filter of the id is loaded.
        /// </summary>
        public Filter BaseFilter;
    }
}
