using System.Collections.Generic;
using System.Linq;
using ZenreVex.Common;

namespace ZenreVex.Model.DataAccess
{
    public static class FilterDataAccess
    {
        /// <summary>
        /// The filter of each id, in order; null for an id that names no filter.
        /// </summary>
        public static IEnumerable<Filter> GetFilters(this IEnumerable<int> ids)
        {
            return ids.Select(x => x.GetFilter());
        }
    }
}
