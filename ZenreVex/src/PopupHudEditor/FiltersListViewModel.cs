using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The filters a display option lists (those to hit, those to exclude), one entity view model
    /// each.
    /// </summary>
    public class FiltersListViewModel : ListViewModel<Filter, MultiEntityViewModel<Filter>>
    {
        public FiltersListViewModel(List<Filter> filters)
            : base(filters, null, x => new MultiEntityViewModel<Filter>(x))
        {
        }
    }
}
