using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Database
{
    public static class SearchHelper
    {
        /// <summary>
        /// The first maxCount items whose text contains the searched text, case ignored, in the
        /// order of the items.
        /// </summary>
        public static IEnumerable<T> SearchByContain<T>(string searchedText, IEnumerable<T> items, Func<T, string> getText, int maxCount)
        {
            return items.Where(x => getText(x).Contains(searchedText, StringComparison.OrdinalIgnoreCase)).Take(maxCount);
        }
    }
}
