using System.Collections.Generic;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item holding many filter cells: the ids of their filters and the cells
    /// themselves.
    /// </summary>
    public interface IMultipleFiltersContainer
    {
        IEnumerable<int> GetFilterIds();

        IEnumerable<IFilterContainer> GetAllFilterContainers();
    }
}
